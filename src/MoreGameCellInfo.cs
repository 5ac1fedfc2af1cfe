/*
 * Plain data for one table row: texts, app id and icon texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGameCellInfo
{
    public string title;
    public string subTitle;
    public string appid;
    public Texture2D tex;
}
