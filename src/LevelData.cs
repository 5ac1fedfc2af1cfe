/*
 * Holds one level's settings as read from JSON by JsonUtility. Field names must match the JSON
 * keys exactly, including case, or the field keeps its default value.
 */
using UnityEngine;

[System.Serializable]
public class LevelData
{
    //1
    public int level;//关卡
    public string type;//形状
    public int subtype;//颜色

    //2
    public int blockCount; //方块数量
    public int time;//倒计时时间

    //3
    public int progressReward;
    public float timeReward;//奖励时间
    public int mistakeReduce;

    //4
    public int A;
    public int progressReduceTime;
    public int progressReduceCount;
    public int victoryBlockCount;//胜利数量

    //5
    public int BestScore;//最好得分
    public float refreshtime;
    public int updatecount;//刷新次数
}
