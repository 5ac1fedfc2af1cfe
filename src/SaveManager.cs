/*
 * Reads and writes files in the StreamingAssets folder. It offers a byte-level Save and Load, JSON
 * level-data helpers built on JsonHelper, and a lazily created singleton that holds an
 * asynchronous WWW request for platforms where the folder cannot be read as a plain directory. The
 * singleton's w, loadDone and levelData are filled in by whoever polls the request.
 */
using System;
using System.IO;
using UnityEngine;
using System.Text;

public class SaveManager
{
    private static SaveManager _instance;
    private SaveManager() { }
    public static SaveManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SaveManager();
            }

            return _instance;
        }
    }

    public static void Save(string name, byte[] bytes)
    {
        // Writes into streamingAssetsPath and overwrites any existing file with the same name.
        string path = Path.Combine(Application.streamingAssetsPath, name);
        File.WriteAllBytes(path, bytes);
    }

    public WWW w;

    public bool loadDone;

    //In android, it need to use WWW for read file
    public void LoadForAndroid(string name)
    {
        // Only starts the request; the caller must poll w.isDone before reading w.bytes.
        string path = Application.streamingAssetsPath + "/" + name;
        Debug.Log(path);
        w = new WWW(path);
    }

    //不用Base64模式
    public static byte[] Load(string name)
    {
        try
        {
            // Builds the path from dataPath plus the fixed folder name, not from
            // streamingAssetsPath. Returns null if the file is missing or reading throws.
            string path = Application.dataPath + gameDataProjectFilePath + name;
            if (File.Exists(path))
            {
                return File.ReadAllBytes(path);
            }
        }
        catch (Exception e)
        {
            Debug.Log("file coldnot be read:" + e.Message);
            return null;
        }
        return null;
    }

    static string gameDataProjectFilePath = "/StreamingAssets/";

    public LevelData[] levelData;

    //从json中获取到JSON类型的LevelData对象的数组
    public static LevelData[] GetLevelData(string fileName)
    {
        // A missing or unreadable file yields null, not an empty array.
        var bytes = Load(fileName);
        if (bytes != null)
        {
            string readData = Encoding.UTF8.GetString(bytes);
            return JsonHelper.FromJson<LevelData>(readData);
        }

        return null;
    }

    public static void SaveLevelData(string fileName, LevelData[] level)
    {
        string json = JsonHelper.ToJson<LevelData>(level, true);
        var jsonBytes = Encoding.UTF8.GetBytes(json);
        Save(fileName, jsonBytes);
    }
}
