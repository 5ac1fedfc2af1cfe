/*
 * Static fields that keep scores and the current level index across scene loads.
 */
using UnityEngine;

public class StaticVariableInChallengeMode : MonoBehaviour {

    public static int bestScore;

    public static int savedScorePoint = 0;

    public static int levelCountOfChallengeMode;

    public static int staticLevelCountOfChallengeMode;
}
