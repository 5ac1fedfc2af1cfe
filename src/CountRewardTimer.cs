/*
 * Fills a reward slider from the player's clicks and drains it over time; filling it to the
 * level's target adds bonus seconds to the game clock. Awake reads the target, drain interval and
 * time bonus from InitUserLevel's string lists at
 * StaticVariableInChallengeMode.levelCountOfChallengeMode. progressCount changes at once, while
 * _timerCount and _reduceCount make the slider follow at 15 units per second. Click amounts arrive
 * from GameControllerOfChallengeMode through isClickedMouse and timerCount, which are cleared here
 * so each click counts once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CountRewardTimer : MonoBehaviour {
    public int progressCountTest;
    /// <summary>
    /// Seconds between drains. Awake replaces it with the level's value, and
    /// resetReduceRewardBarTimer keeps the original for restarting the countdown.
    /// </summary>
    public float reduceRewardBarTimer = 0.5f;

    public float reduceCount = 1f;

    private Slider rewardTimer;

    private float _timerCount;
    private float _reduceCount;

    /// <summary>
    /// Logical progress; the slider value trails it while animating.
    /// </summary>
    public float progressCount = 0.0f;
    private float resetReduceRewardBarTimer;

    public bool isStartToGetReward = false;
    public bool isAddRewardTime = false;
    private GameObject _addTimeText;
    public GameObject addTimeText;

    private static CountRewardTimer mInstance = null;
    public static CountRewardTimer Instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
        reduceRewardBarTimer = float.Parse(InitUserLevel.listReduceRewardBarTimer[StaticVariableInChallengeMode.levelCountOfChallengeMode]);
        resetReduceRewardBarTimer = float.Parse(InitUserLevel.listReduceRewardBarTimer[StaticVariableInChallengeMode.levelCountOfChallengeMode]);
        progressCountTest = int.Parse(InitUserLevel.listProgressReward[StaticVariableInChallengeMode.levelCountOfChallengeMode]);

        rewardTimer = this.gameObject.GetComponent<Slider>();
        rewardTimer.maxValue = float.Parse(InitUserLevel.listProgressReward[StaticVariableInChallengeMode.levelCountOfChallengeMode]);
        rewardTimer.value = 0.0f;
    }
    // Update is called once per frame
    void Update () {
        if(isStartToGetReward)
        {
            this.reduceRewardBarTimer -= Time.deltaTime;
        }
        // Drains only after the countdown ends while stopAddBlock is set and some progress exists.
        // For example, an interval of 0.5 and reduceCount 1 lower progress by 1 every half second.
        if (reduceRewardBarTimer <= 0 && LevelManagerOfChallengeMode.Instance.stopAddBlock && progressCount > 0)
        {
            _reduceCount = reduceCount;
            progressCount -= reduceCount;
            reduceRewardBarTimer = resetReduceRewardBarTimer;

        }
        // Moves the slider down by the drained amount at 15 units per second.
        if (_reduceCount >= 0)
        {
            _reduceCount -= Time.deltaTime * 15;
            rewardTimer.value -= Time.deltaTime * 15;
        }


        // Takes the click's amount, starts the drain countdown and clears the source fields so the
        // click is not added twice.
        if (GameControllerOfChallengeMode.Instance.isClickedMouse && LevelManagerOfChallengeMode.Instance.stopAddBlock)
        {
            _timerCount = GameControllerOfChallengeMode.Instance.timerCount;
            progressCount += GameControllerOfChallengeMode.Instance.timerCount;
            GameControllerOfChallengeMode.Instance.timerCount = 0;
            GameControllerOfChallengeMode.Instance.isClickedMouse = false;

            isStartToGetReward = true;
        }


        if (_timerCount > 0)
        {
            _timerCount -= Time.deltaTime * 15;
            rewardTimer.value += Time.deltaTime * 15;
        }

        // Example: target 10 and progress 12 grant the time bonus and carry 2 over as both the new
        // progress and slider value.
        if(progressCount >= progressCountTest)
        {
            isAddRewardTime = true;
            // -1 halts both slider animations, because the slider is set directly below.
            _timerCount = -1f;
            _reduceCount = -1f;

            CountTime.Instance._time += float.Parse(InitUserLevel.listTimeReward[StaticVariableInChallengeMode.levelCountOfChallengeMode]);

            _addTimeText = Instantiate(addTimeText);
            _addTimeText.GetComponent<Text>().text = "+" + float.Parse(InitUserLevel.listTimeReward[StaticVariableInChallengeMode.levelCountOfChallengeMode]).ToString()+"s";
            _addTimeText.transform.SetParent(this.gameObject.transform);
            _addTimeText.transform.localPosition = new Vector2(-65f, -40f);
            Color color = _addTimeText.GetComponent<Text>().color;

            _addTimeText.transform.DOLocalMoveY(10f, 1f);
            _addTimeText.GetComponent<Text>().DOColor(new Color(color.r,color.g, color.b,0f), 1f);
            // Destroyed at 1.1 seconds, just after its one-second rise and fade finish.
            Destroy(_addTimeText,1.1f);
            float temp = progressCount - progressCountTest;
            rewardTimer.value = temp;
            progressCount = temp;
        }

        // When the slider reaches exactly 0, draining pauses and the countdown restarts, and it
        // stays that way until the next click.
        if(rewardTimer.value == 0 )
        {
            isStartToGetReward = false;
            reduceRewardBarTimer = resetReduceRewardBarTimer;

        }


    }
}
