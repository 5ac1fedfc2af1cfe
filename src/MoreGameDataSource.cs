/*
 * Lazily created, app-wide holder for the loaded rows. ConfigDownload adds entries, and the table
 * controller counts them and reads them.
 */
using System.Collections; 
using UnityEngine;

/**
 * 关于游戏的游戏数据
 */
public class MoreGameDataSource
{
    private static MoreGameDataSource _instance = null;

    /// <summary>
    /// Untyped list; readers cast each entry back to MoreGameCellInfo.
    /// </summary>
    public ArrayList cellList = new ArrayList();
     
    public static MoreGameDataSource instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MoreGameDataSource();
            }
            return _instance;
        }
    }
}
