/*
 * Lazily created singleton. Its isChineseLanguge asks Android's default Locale for its language
 * name rendered in US English, and returns 1 only when that name equals "Chinese".
 */
using UnityEngine;


public class Common 
{
	static Common commonInstance;

	public bool logOpen;

	Common()
	{
		Init_Store ();
	}
	
	public static Common instance{
		get{
			if (commonInstance == null) {
				commonInstance = new Common();
			}
			
			return commonInstance;
		}
	}




	public int isChineseLanguge()
	{
		string country;
		AndroidJavaClass cls = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject locale = cls.CallStatic<AndroidJavaObject>("getDefault");
		AndroidJavaObject US = cls.GetStatic<AndroidJavaObject>("US");
		// Displaying the name in US English gives a stable English word, so "Chinese" covers every
		// zh locale regardless of region.
		country = locale.Call<string>("getDisplayLanguage", US);
		// Releases the JNI references created above. The result string is already a managed copy.
		US.Dispose();
		locale.Dispose();
		cls.Dispose();
		if (country.Equals("Chinese")) {
			return 1;
		} else {
			return 0;
		}
	}
	
	void Init_Store()
	{
	}

}
