/*
 * Downloads one icon by polling WWW in Update. When the request finishes, it decodes the body into
 * a new texture on the given info and saves any non-empty bytes under the given name. It then
 * passes the info to the callback, or null when nothing arrived, and destroys its own GameObject.
 */
using UnityEngine;

public class MoreGameImageDownload : MonoBehaviour
{
    WWW www = null;
    bool started;
    string filename;
    MoreGameCellInfo _cellInfo;
    private WebDownloadCallback downloadCallBack;

    public void StartDownload(string url, string saveName, WebDownloadCallback cb, MoreGameCellInfo cellInfo)
    {
        www = new WWW(url);
        filename = saveName;
        downloadCallBack = cb;
        _cellInfo = cellInfo;
        started = true;
    }

    void Update()
    {
        if (started && www.isDone)
        {
            Debug.LogFormat("--download {0} completed!", filename);

            if (_cellInfo != null)
            {
                // 4x4 is only a starting size; loading the image replaces the contents and resizes
                // the texture.
                _cellInfo.tex = new Texture2D(4, 4, TextureFormat.DXT1, false);
                www.LoadImageIntoTexture(_cellInfo.tex);
            }

            // A failed download saves nothing and hands on null, which adds no row.
            if (www.bytes.Length > 0)
                WebDataSave.SaveImageToLocal(filename, www.bytes);
             
            if (downloadCallBack != null)
            {
                downloadCallBack(www.bytes.Length > 0 ? _cellInfo : null);
            }
            www.Dispose();
            started = false;
            DestroyObject(this.gameObject);
        }
    }
}
