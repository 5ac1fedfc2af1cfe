/*
 * Loads an icon from a URL, here the cached file URL, into a new texture on the given info. It
 * then calls back with that info, or null when nothing was read, and destroys its GameObject.
 * Nothing is written to disk.
 */
using UnityEngine;

public class MoreGameImageLoader : MonoBehaviour
{
    WWW www = null;
    bool started;
    MoreGameCellInfo param;
    private WebDownloadCallback downloadCallBack;

    public void StartDownload(string url,
        WebDownloadCallback cb,
        MoreGameCellInfo obj)
    {
        www = new WWW(url);
        downloadCallBack = cb;
        param = obj;
        started = true;
    }

    void Update()
    {
        if (started && www.isDone)
        {
            // Unlike the downloader, this does not check param for null before using it.
            param.tex = new Texture2D(4, 4, TextureFormat.DXT1, false);
            www.LoadImageIntoTexture(param.tex);

            if (downloadCallBack != null)
            {
                downloadCallBack(www.bytes.Length > 0 ? param : null);
            }
            www.Dispose();
            started = false;
            DestroyObject(this.gameObject);
        }
    }
}
