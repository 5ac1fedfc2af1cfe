/*
 * Runs a level's countdown timer, then turns the time left into score with an animated count-down.
 * Update reduces _time only while blocks have stopped being added, the grid is full and the game
 * is not stopped, and splits it into whole seconds and a tenths digit shown in two Text fields.
 * When stopAddBlock clears after destruction finishes without a loss, the score is added once and
 * SwitchTimeToPoint is scheduled a second later. That method moves and resizes the labels and sets
 * IsEnlargedTime, after which Update rolls the digits down to zero with sound and ends with a
 * fading "+points" popup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CountTime : MonoBehaviour{
		
	public int restTimeToScore;
	public int _timeforexchange;
	public int _timeMilliSecond;
	public int multipleNum = 10;
	public static float time;
	public float _time;
	public bool isStopGame;
	private bool isChangeTimerPos;
	public bool IsEnlargedTime;
	public double startTime = AudioSettings.dspTime;
	public bool showTimeIsDone;
	public  Text timer;
	public  Text maohao;
	public  Text s;
	public  Text milliSecondTimer;
	public  Text ScoreofGameOnText;
	public  GameObject best;
	public  GameObject addPoint ;
	public  GameObject timeText;
	public  GameObject congratulationUI;
	public  Vector3 TimerLocalPosition;
	/// <summary>
	/// Set in Awake, so Instance is the last CountTime component to have awoken.
	/// </summary>
	private static CountTime mInstance;
	public float playAddPointTime=0.13f;
	public float addPointTimerMilliSecond=0.001f;
	public float addPointTimer=0.01f;
	private float enlargedtime=0.8f;

	public static CountTime Instance {
		get {
			return mInstance;
		}
	}
	
	void Awake(){

		mInstance = this;
	}
	// Use this for initialization
	void Start () {
		// The level's starting time comes from a string list indexed by the current challenge
		// level; float.Parse throws if that entry is not a number.
		_time = float.Parse (InitUserLevel.listTime [StaticVariableInChallengeMode.levelCountOfChallengeMode]);
		//时间显示
		timer=timer.GetComponent<Text>();
		TimerLocalPosition = timer.GetComponent<RectTransform> ().localPosition;
		milliSecondTimer.GetComponent<Text>();
		
		
	}
	// Update is called once per frame
	void Update () {
		if(LevelManagerOfChallengeMode.Instance.stopAddBlock && GridCreaterOfChallengeMode.Instance.isAddBlockDone && !isStopGame){
			
				_time -= Time.deltaTime;
			// Example: _time 12.37 gives a tenths digit of 3 and 12 whole seconds.
			_timeMilliSecond =(int)((_time-(int)_time) * 10);

			_timeforexchange = (int)_time;
		
		}
		//休息时间
		if(LevelManagerOfChallengeMode.Instance.stopAddBlock && _time >= 10){
			timer.text = string.Format ("{0:D1}",_timeforexchange);
			milliSecondTimer.text = string.Format ("{0:D1}",_timeMilliSecond);
		}
		
		// Both range checks include 10, so at exactly 10 seconds both blocks run and this one sets
		// the red colour and the shifted position.
		if(LevelManagerOfChallengeMode.Instance.stopAddBlock && _time <= 10 && _time >= 0){
			timer.text = string.Format ("{0:D1}",_timeforexchange);
			timer.GetComponent<Text> ().color = new Color(1.0f,0.376f,0.376f,1.0f);
			milliSecondTimer.GetComponent<Text> ().color = new Color(1.0f,0.376f,0.376f,1.0f);
			s.GetComponent<Text> ().color = new Color(1.0f,0.376f,0.376f,1.0f);
			maohao.GetComponent<Text> ().color = new Color(1.0f,0.376f,0.376f,1.0f);
			timer.GetComponent<RectTransform>().localPosition=new Vector3(TimerLocalPosition.x+10, TimerLocalPosition.y, TimerLocalPosition.z);
			milliSecondTimer.text = string.Format ("{0:D1}",_timeMilliSecond);
		}

		if(!LevelManagerOfChallengeMode.Instance.stopAddBlock && !IsEnlargedTime && LevelManagerOfChallengeMode.Instance.isDestroyDone && !LevelManagerOfChallengeMode.Instance.isLoseGame){
			Invoke("SwitchTimeToPoint",1);
			// Example: 12 seconds and tenths 3 with multipleNum 10 give 123 points; setting
			// isLoseGame next keeps this block from adding the score again on later frames.
			restTimeToScore =  multipleNum * _timeforexchange + _timeMilliSecond;
			GameControllerOfChallengeMode.Instance.totalPoint += restTimeToScore;
			LevelManagerOfChallengeMode.Instance.isLoseGame = true;
		}
		if(!LevelManagerOfChallengeMode.Instance.stopAddBlock && IsEnlargedTime ){
			
		
		//时间换为分数
				
			
			
			enlargedtime-=Time.deltaTime;
				
			playAddPointTime -= Time.deltaTime;
			
			addPointTimer -= Time.deltaTime;
			
			addPointTimerMilliSecond -= Time.deltaTime;
					
			if(playAddPointTime <= 0f && _timeforexchange > 0 && enlargedtime<=0){
				SoundControllerOfChallengeMode.Instance.addPointSource.time=0.04f;
				SoundControllerOfChallengeMode.Instance.addPointSource.Play ();
				playAddPointTime = 0.065f;
			}


		


			// A whole second is taken off only when the tenths digit is 0, and the tenths are then
			// reloaded to 9, so the digits roll down like a clock.
			if(addPointTimer <= 0f && _timeforexchange > 0 && enlargedtime<=0 && _timeMilliSecond ==0){
				_timeforexchange --;
				// The timer is moved once, the first time the seconds drop below 20;
				// isChangeTimerPos stops the tween from restarting each step.
				if(_timeforexchange<20 && !isChangeTimerPos){
					timer.GetComponent<RectTransform> ().transform.DOLocalMove (new Vector3 (-195, -470, 0), 0.3f);
					isChangeTimerPos=true;
				}
				timer.text = string.Format ("{0:D1} ",_timeforexchange);
				if(_timeMilliSecond ==0)
				_timeMilliSecond =9;
				addPointTimer=0.03f;

			
			}
			if(_timeMilliSecond >0 && addPointTimerMilliSecond <= 0f && enlargedtime<=0){
				_timeMilliSecond --;
				milliSecondTimer.text = string.Format ("{0:D1}",_timeMilliSecond);
				addPointTimerMilliSecond=0.003f;
			}
			
			// showTimeIsDone limits the popup and the score-text refresh to the first frame on
			// which both digits reach zero.
			if(_timeforexchange <= 0 && _timeMilliSecond <= 0 && !showTimeIsDone){
				GameObject ClonePoint = Instantiate (addPoint) ;
				ClonePoint.transform.SetParent(timeText.transform);
				ClonePoint.GetComponent<Text> ().text ="+" + restTimeToScore;
				ClonePoint.transform.localPosition=new Vector3(-270,-460,0);
				ClonePoint.transform.DOLocalMoveX (-370, 1.0f);
				Color color = ClonePoint.GetComponent<Text> ().color;
				ClonePoint.GetComponent<Text> ().DOColor (new Color (color.r, color.g, color.b, 0f), 1.0f);
				// Destroyed at 1.2 seconds, after the 1.0-second move and fade have finished.
				Destroy (ClonePoint,1.2f);
				
				GameControllerOfChallengeMode.Instance.scoreText.text =GameControllerOfChallengeMode.Instance.totalPoint.ToString();

				showTimeIsDone = true;
			
			}





		
		}


		
		
		
	}



	/// <summary>
	/// Called through Invoke one second after the round's score is added; IsEnlargedTime starts the
	/// count-down branch in Update.
	/// </summary>
	void SwitchTimeToPoint()
	{
		ScoreofGameOnText.rectTransform.transform.DOLocalMove(new Vector3(-150, -500, 0), 0.3f);
		ScoreofGameOnText.GetComponent<Text> ().fontSize = 110;
		timer.GetComponent<RectTransform> ().transform.DOLocalMove (new Vector3 (-210, -470, 0), 0.3f);
		maohao.GetComponent<RectTransform> ().transform.DOLocalMove (new Vector3 (-145, -470, 0), 0.3f);
		
		milliSecondTimer.GetComponent<RectTransform> ().transform.DOLocalMove (new Vector3 (-105, -470, 0), 0.3f);
		s.GetComponent<RectTransform> ().transform.DOLocalMove (new Vector3 (-54, -470, 0), 0.3f);
		timer.GetComponent<Text> ().fontSize = 80;
		maohao.GetComponent<Text> ().fontSize = 80;
		milliSecondTimer.GetComponent<Text> ().fontSize = 80;
		s.GetComponent<Text> ().fontSize = 80;
		IsEnlargedTime=true;
		
	}

}
