/*
 * Writes a build timestamp into the required Text component. The timestamp is derived from the
 * executing assembly's version: Build counts days and Revision counts two-second steps from a
 * fixed base time.
 */
using UnityEngine;
using System;
using System.Reflection;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class BuildDate : MonoBehaviour {
	
	
	// Define a string to use for formatting
	[Tooltip("Date/time format.")]
	public string format = "g";


	public static BuildDate instance { get; private set; }
	
	void Awake()
	{
		// Each Awake overwrites this, so the last awakened instance is the one exposed.
		instance = this;
	}
	
	public void OnShow()
	{
		// The default "g" format gives the general short date and time of the current culture.
		this.GetComponent<Text>().text = ToString(format);
	}	
	
	public void NotShow()
	{
		this.GetComponent<Text>().text = string.Empty;
	}
	
	public static Version Version()
	{
		return Assembly.GetExecutingAssembly().GetName().Version;
	}
	
	public static DateTime Date()
	{
		Version v = Version();
		
		DateTime initial = new DateTime(2000, 1, 1, 0, 0, 0);
		
		// Example: Build 100 and Revision 1800 give 100 days plus 3600 seconds, so the result is
		// the base plus 100 days and one hour.
		TimeSpan span = new TimeSpan(v.Build,0,0,v.Revision*2);
		DateTime ret = initial.Add(span);
		
		return ret;
	}
	
	public static string ToString(string format = null)
	{
		return Date().ToString(format);
	}
	
	
}
