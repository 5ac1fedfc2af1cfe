/*
 * Downloads one file by polling a WWW request in Update until it finishes. A non-empty body is
 * saved as text under the given name, and the callback then runs with null. The component's
 * GameObject is destroyed afterwards. Update does nothing until StartDownload has been called.
 */
using UnityEngine;

public class MoreGameConfigDownload : MonoBehaviour
{
    WWW www = null;
    bool started;
    string filename;
    private WebDownloadCallback downloadCallBack;

    public void StartDownload(string url, string saveName, WebDownloadCallback cb)
    {
        www = new WWW(url);
        filename = saveName;
        downloadCallBack = cb;
        started = true;
    }

    void Update()
    {
        if (started && www.isDone)
        {
            Debug.LogFormat("--download {0} completed!", filename);
            // An empty body leaves any file cached earlier untouched.
            if (www.bytes.Length > 0)
            {
                WebDataSave.SaveJsonToLocal(filename, www.bytes);
            }
            // Called on a failed download too, so the list saved before is read.
            if (downloadCallBack != null)
            {
                downloadCallBack(null);
            }
            www.Dispose();
            started = false;
            DestroyObject(this.gameObject);
        }
    }
}
