/*
 * Serializable record of one entry in the more-games config. ConfigDownload reads its title,
 * subtitle, appid and imgcn fields.
 */
using System;
using UnityEngine;

[Serializable]
public class MoreGameInfo
{ 
    public int id;
    public string name;
    public int market; 
    public int status;
    public string appid;
    public string titlecn;
    public string titleen;
    public string subtitlecn;
    public string subtitleen;
    public string descn;
    public string desen;
    public string imgcn;
    public string imgen;
    public int orderid;
}
