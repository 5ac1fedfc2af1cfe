/*
 * Fetches a JSON list of other games from the server and caches it in the app's persistent data
 * folder. It then builds one row entry per listed game and adds each entry to the shared data
 * source once its icon has loaded. Awake starts a MoreGameConfigDownload on a new GameObject, and
 * that download saves the file and calls MoreGameConfigCheck. MoreGameConfigCheck reads the cached
 * file back through GetConfigData, then either downloads each icon from icoUrl or loads it from
 * the local file. Every icon component ends by calling AddMoreGameCell.
 */
using System.IO;
using UnityEngine; 
using UnityEngine.Events;

public class ConfigDownload : MonoBehaviour
{
    private const string configFileName = "moregame.json"; 
    // The more-games server; the scene sets it.
    public string baseUrl = "http://203.0.113.10:8080";
    /// <summary>
    /// Static and set in Awake, before the download starts, because the static callback builds icon
    /// URLs from it.
    /// </summary>
    private static string icoUrl;
    /// <summary>
    /// Becomes true only after a list has parsed, so a missing or unreadable file lets a later call
    /// try again.
    /// </summary>
    public static bool isDone = false;

    private void Awake()
    {
        icoUrl = baseUrl + "/utilpro/more/";
        // The downloader destroys its own GameObject when it finishes, so it gets a fresh one
        // here.
        GameObject httpTaskObject = new GameObject();
        //Add the new component to the gameobject
        var download = httpTaskObject.AddComponent<MoreGameConfigDownload>();
        download.StartDownload(baseUrl + "/utilpro/moregame.gdo",
        configFileName, MoreGameConfigCheck);
    }

    //发送网络请求之后回调的函数
    public static void MoreGameConfigCheck(object param)
    {
        if(isDone)
        {
            return;
        }

        if (!WebDataSave.IsFileExists(configFileName))
        {
            return;
        }

        var items = GetConfigData(configFileName);
        if (items == null)
        {
            return;
        }
        isDone = true;

        for (int i = 0; i < items.Length; i++)
        {
            GameObject httpTaskObject = new GameObject();
            MoreGameCellInfo _gameInfo = new MoreGameCellInfo();
            // A result of 0 picks the English texts; any other value picks the Chinese fields.
            if(Common.instance.isChineseLanguge() == 0)
            {
                _gameInfo.title = items[i].titleen;
                _gameInfo.subTitle = items[i].subtitleen;
            }else{
                _gameInfo.title = items[i].titlecn;
                _gameInfo.subTitle = items[i].subtitlecn;
            }
                
            _gameInfo.appid = items[i].appid; 
            // The imgcn name is used for every language, both as the cached file name and as the
            // path under icoUrl.
            if (!WebDataSave.IsFileExists(items[i].imgcn))
            {
                Debug.LogFormat("{0} not exist local", items[i].imgcn);
                MoreGameImageDownload _download = httpTaskObject.AddComponent<MoreGameImageDownload>();
                _download.StartDownload(icoUrl + items[i].imgcn, items[i].imgcn, AddMoreGameCell, _gameInfo);
            }
            else
            {
                Debug.LogFormat("{0} exist local", items[i].imgcn);
                string url = "file://" + Path.Combine(Application.persistentDataPath, items[i].imgcn);

                MoreGameImageLoader _download = httpTaskObject.AddComponent<MoreGameImageLoader>();
                _download.StartDownload(url, AddMoreGameCell, _gameInfo);
            }
        }
    }

    private static void AddMoreGameCell(object obj)
    {
        // Null arrives when an icon read came back empty, so that game gets no row; rows are added
        // in the order icons finish loading.
        if (obj == null)
        {
            return;
        }
        MoreGameDataSource.instance.cellList.Add(obj);
    }

    //从文件中提取数据 
    private static MoreGameInfo[] GetConfigData(string fileName)
    {
        var loadedData = WebDataSave.LoadJson(fileName);
        if (loadedData != null)
        {
            //把json数据前后加上symbol标记，然后解析为class
            var processData = "{\r\n    \"Items\":" + loadedData + "\r\n}";
            MoreGameInfo[] dataInfos = JsonHelper.FromJson<MoreGameInfo>(processData);
            return dataInfos;
        }
        return null;
    }
}
