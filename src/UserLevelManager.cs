/*
 * Loads the level settings from UserLevel.json in StreamingAssets through SaveManager's WWW
 * request. Awake starts the request, and Update polls it every frame until it finishes. It then
 * parses the JSON into SaveManager.instance.levelData and sets loadDone, so parsing happens only
 * once.
 */
using UnityEngine;
using System;
using System.Text;

using Object = UnityEngine.Object;

public class UserLevelManager : MonoBehaviour
{
    private static UserLevelManager mInstance;

    public static UserLevelManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;

        Application.targetFrameRate = 60;

       Debug.Log("for android");
       SaveManager.instance.LoadForAndroid("UserLevel.json");
    }

    void Update()
    {
       if (SaveManager.instance.loadDone == false && SaveManager.instance.w.isDone == true)
       {
           string jsonTxt = Encoding.UTF8.GetString(SaveManager.instance.w.bytes);
           SaveManager.instance.levelData = JsonHelper.FromJson<LevelData>(jsonTxt);
           Debug.Log("Load for Android " + SaveManager.instance.levelData.Length);
           SaveManager.instance.loadDone = true;
       }
    }
}
