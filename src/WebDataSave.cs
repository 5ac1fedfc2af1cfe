/*
 * File helpers for the app's persistent data folder. They save downloaded bytes as an image or as
 * UTF-8 text, check whether a file exists, and read text back. Every name goes through
 * GetLocalPath, which resolves it inside the folder and returns null for any path that would land
 * outside. On null, the save methods log and skip, and the read methods report false or null. The
 * read methods also catch exceptions and return false or null instead.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

public class WebDataSave : MonoBehaviour
{
    private static string gameDataProjectFilePath = "/StreamingAssets/";

    private static WebDataSave _instance;

    public static WebDataSave instance
    {
        get
        {
            if (ReferenceEquals(_instance, null))
            {
                _instance = new WebDataSave();
            }
            return _instance;
        }
    }

    private WebDataSave()
    {

    }

    private static string GetLocalPath(string filename)
    {
        string basePath = Path.GetFullPath(Application.persistentDataPath);
        // GetFullPath collapses ".." segments, so a name like "../x.png" resolves outside the
        // folder and is rejected; an absolute name replaces the base in Combine and is rejected
        // the same way.
        string filePath = Path.GetFullPath(Path.Combine(basePath, filename));
        // The trailing separator stops a sibling folder whose name only starts with the same text,
        // such as ".../files2/x" against ".../files", from passing the prefix check.
        string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
        if (!filePath.StartsWith(prefix, StringComparison.Ordinal))
        {
            return null;
        }
        return filePath;
    }

    public static void SaveImageToLocal(string filename, byte[] bytes)
    {
        string filePath = GetLocalPath(filename);
        if (filePath == null)
        {
            Debug.Log("file is outside the data folder:" + filename);
            return;
        }
        // Overwrites any file already saved under that name.
        File.WriteAllBytes(filePath, bytes);
    }

    public static void SaveJsonToLocal(string filename, byte[] bytes)
    {
        string filePath = GetLocalPath(filename);
        if (filePath == null)
        {
            Debug.Log("file is outside the data folder:" + filename);
            return;
        }
        // The bytes are decoded as UTF-8, so LoadJson can read them back with the same encoding.
        string data_as_string = Encoding.UTF8.GetString(bytes);
        File.WriteAllText(filePath, data_as_string);
    }

    public static bool IsFileExists(string filename)
    {
        try
        {
            string filePath = GetLocalPath(filename);

            if (filePath != null && File.Exists(filePath))
            {
                return true;
            }
            return false;
        }
        catch (Exception e)
        {
            Debug.Log("file coldnot be read:" + e.Message);
            return false;
        }
    }

    public static string LoadJson(string name)
    {
        try
        {
            string filePath = GetLocalPath(name);

            if (filePath != null && File.Exists(filePath))
            {
                return File.ReadAllText(filePath, Encoding.UTF8);
            }
            return null;
        }
        catch (Exception e)
        {
            Debug.Log("file coldnot be read:" + e.Message);
            return null;
        }
    }
}
