/*
 * Shares a text message through an Android Java plugin. Start loads the plugin class and the
 * current Unity activity into static fields. OnShare builds a fixed Chinese title and message,
 * which ShareToAndroid forwards with an empty subject to the plugin's static "share" method.
 * CallShare is static, so it relies on some instance's Start having already filled
 * sharePluginClass.
 */
using System;
using UnityEngine;

using UnityEngine.UI;


public class GPShare : MonoBehaviour {
	//share to wechat ,facebook,gplus
	
	public static GPShare instance { get; private set;}
	
	static AndroidJavaClass sharePluginClass;
	
	static AndroidJavaClass unityPlayer;
	static AndroidJavaObject currActivity;
	
	
	void Awake ()
    {
        instance = this;
	}


	void Start ()
	{
		sharePluginClass = new  AndroidJavaClass("com.ari.tool.UnityAndroidTool");
		if(sharePluginClass == null)
		{
			Debug.Log("sharePluginClass is null" );
		}else
		{
			Debug.Log("sharePluginClass is not null" );
		}
		
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		

	}
	public void OnShare()
	{
		String title= "我的分享！";
		String text="快来和我一起玩吧.  www.game-site.example";
		ShareToAndroid(title, text);
	}
	
	public void ShareToAndroid(String title,String msgText)
	{
		CallShare (title,string.Empty, msgText);
	}
	
	public static void CallShare(String handline,String subject,String text)
	{
		// Passes headline, subject and text, in that order, as the three arguments of the Java
		// method.
		sharePluginClass.CallStatic("share",new object[]{handline,subject,text});
	}
}
