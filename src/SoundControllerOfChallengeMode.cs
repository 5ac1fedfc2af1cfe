/*
 * Plays the challenge-mode sound effects. Bool flags on the game controller and the reward timer
 * are checked every frame in Update; when one is raised, the matching AudioSource plays and the
 * flag is cleared, so each raised flag plays its sound once. The remaining sources are played
 * directly by the level manager through Instance.
 */
using UnityEngine;

public class SoundControllerOfChallengeMode : MonoBehaviour
{

    public AudioSource clickSource;

    public AudioSource falseSource;

    public AudioSource crossToolSource;

    public AudioSource resetToolSource;

    public AudioSource congratulationSource;

    public AudioSource congratulation1Source;

    public AudioSource gameOverSource;

    public AudioSource addPointSource;

    private static SoundControllerOfChallengeMode mInstance;

    public static SoundControllerOfChallengeMode Instance
    {
        get
        {
            return mInstance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        // Instance stays null until this Awake runs, so it must not be used before then.
        mInstance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameControllerOfChallengeMode.Instance.isClickedRightGrid)
        {
            clickSource.Play();
            GameControllerOfChallengeMode.Instance.isClickedRightGrid = false;
        }
        if (GameControllerOfChallengeMode.Instance.isClickedCrossTool)
        {
            crossToolSource.Play();
            GameControllerOfChallengeMode.Instance.isClickedCrossTool = false;
        }
        if (GameControllerOfChallengeMode.Instance.isClickedResetTool)
        {
            resetToolSource.Play();
            GameControllerOfChallengeMode.Instance.isClickedResetTool = false;
        }
        if (CountRewardTimer.Instance.isAddRewardTime)
        {
            addPointSource.Play();
            CountRewardTimer.Instance.isAddRewardTime = false;
        }
    }
}
