/*
 * Static values shared across scenes; GridCreater's Awake fills the three awake fields.
 */
using UnityEngine;

public class StaticVariable : MonoBehaviour {
	public static int awakeUpdateLevel;
	public static int awakeUpdateCount = 0;
	public static float awakeResetTimer;
	public static int savedScorePoint;
	public static int bestScore;


	public static int crossToolCount;
	public static int resetToolCount;
}
