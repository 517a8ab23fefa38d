/*
 * Tracks distance, wrong-side time, high-speed time, score, close-pass bonus and cash each frame
 * from MyCarController statics, shows them on UILabels, and runs a 100-second countdown in
 * time-trial mode. Update advances the counters only while not paused, each guarded by its label
 * being found, then derives totalCash from the running totals. LateUpdate animates the close-pass
 * label that TotalScore fills. Once GameController.isLevelFailed is set, SaveScore runs a single
 * time to keep the best score and add the run's cash to the saved total.
 */
using UnityEngine;

public class ScoreAndDist : MonoBehaviour
{
	/// <summary>
	/// Static and reset to 0 in Start, so the values stay readable until the next Start.
	/// </summary>
	public static float total_travelled_dist;
	public static float totalCash;

	float speed_meter_perSecond;
#pragma warning disable 0649
	public GameObject uiLabelDistance;
	public GameObject uiLabelWrongSide;
	public GameObject highSpeedDurationLabelObj;
	public GameObject totalScoreObj;
	public GameObject closePassPointsObj;
	public GameObject timeTrialTimer;
	public GameObject remainingTimeText;
	public GameObject timeText;

	UILabel uiLabel_distance;
	UILabel uiLabel_wrongSide;
	UILabel highSpeedDurationLabel;
	UILabel scoreLabel;
	public static UILabel closePassPointsLabel;

	public static Vector3 closePassPointsLabelStartPosition;

	float time_spend_on_wrong_track = 0f;
	float durationOfHighSpeed = 0f;
	public static float totalScore;
	public static float close_passes_bonus;
	int count_consecutive_passes;
	bool isAnimateClosePassBonus;
	#region TimeTrialModeVars
	bool isScoreSaved;
	float totalTime;
	float remainingTime;
	#endregion
	// Use this for initialization
	void Start ()
	{
		uiLabel_wrongSide = uiLabelWrongSide.GetComponent<UILabel> ();
		uiLabel_distance = uiLabelDistance.GetComponent<UILabel> ();
		highSpeedDurationLabel = highSpeedDurationLabelObj.GetComponent<UILabel> ();
		scoreLabel = totalScoreObj.GetComponent<UILabel> ();
		closePassPointsLabel = closePassPointsObj.GetComponent<UILabel> ();

		time_spend_on_wrong_track = 0f;
		durationOfHighSpeed = 0f;
		closePassPointsLabelStartPosition = closePassPointsLabel.transform.localPosition;

		total_travelled_dist = 0;
		totalScore = 0;
		totalCash = 0;
		close_passes_bonus = 0;
		isAnimateClosePassBonus = false;
		#region TimeTrialModeVars
		isScoreSaved = false;
		if(GameController.isTimeTrial)
		{
			timeTrialTimer.SetActive(true);
		}else
		{
			timeTrialTimer.SetActive(false);
		}
		#endregion
	}

	// Update is called once per frame
	void Update ()
	{
		if (!GameController.isPaused)
		{
			if (uiLabel_distance)
			{
				CalculateTotalDistance ();
			}
			if (uiLabel_wrongSide)
			{
				WrongSide ();
			}
			if(highSpeedDurationLabel)
			{
				HighSpeedTimeDuration();
			}
			if(scoreLabel)
			{
				TotalScore(MyCarController.speed_kmph);
			}
			// Recomputed from the totals each frame rather than accumulated.
			totalCash = CalculateCash (time_spend_on_wrong_track,durationOfHighSpeed,total_travelled_dist,close_passes_bonus);
			#region TimeTrialModeReg
			if(GameController.isTimeTrial && !GameController.isTimeUp)
			{
				countDownTime();
			}	
		#endregion
		}
		#region TimeTrialModeReg
		// Outside the pause check, so the save happens even if the game is paused on failure;
		// isScoreSaved limits it to one save per Start.
		if (GameController.isLevelFailed && !isScoreSaved)
		{
			SaveScore();
			isScoreSaved = true;
		}
		#endregion
	}

	void LateUpdate ()
	{
		if (!GameController.isPaused)
		{
			if(closePassPointsLabel)
			{
				if (close_passes_bonus > 0)
				{
					// Shows the latest bonus, e.g. "+300" after a third consecutive pass.
					closePassPointsLabel.text = "+"+close_passes_bonus.ToString("F0");	
				}
				if(MyCarController.isClosePassing)
				{
					isAnimateClosePassBonus = true;
				}

				// Rises 100 units and fades alpha by 2 per second, so from alpha 1 the label
				// disappears in half a second.
				if (isAnimateClosePassBonus && closePassPointsLabel.alpha > 0)
				{
					closePassPointsLabel.transform.localPosition += new Vector3(0, Time.deltaTime * 100, 0);
					closePassPointsLabel.alpha -= Time.deltaTime*2;
				}else if(isAnimateClosePassBonus)
				{
					isAnimateClosePassBonus = false;
				}
			}
		}
	}

	void CalculateTotalDistance ()
	{
		// Speed in km/h times elapsed hours gives kilometres, e.g. 120 km/h over 0.5 s adds 120 ×
		// 0.5 / 3600 ≈ 0.0167; the label shows three times the stored total.
		total_travelled_dist += (MyCarController.speed_kmph * (Time.deltaTime / (60 * 60))); 
		uiLabel_distance.text = (total_travelled_dist*3).ToString ("F2") + "km";
	}

	void WrongSide ()
	{
		// Below 70 km/h the wrong-side flag is cleared, so slow driving never counts.
		if(MyCarController.speed_kmph < 70)
			MyCarController.areYouOnWrongSide = false;
		if (MyCarController.areYouOnWrongSide && !MyCarController.isBrakePressed)
		{
			time_spend_on_wrong_track += Time.deltaTime;
			uiLabel_wrongSide.text =time_spend_on_wrong_track.ToString ("F1") + " sec";
		}
	}

	void HighSpeedTimeDuration()
	{
		if (MyCarController.speed_kmph >= 100)
		{
			durationOfHighSpeed += Time.deltaTime;
		}
		highSpeedDurationLabel.text = durationOfHighSpeed.ToString("F0")+" sec";
	}

	int CalculateCash(float wrongSideDuration, float highSpeedDuration, float totalDistance, float closePasses)
	{
        // E.g. 10 s wrong side, 5 s high speed, 2 km and bonus 300 give 200 + 105 + 140 + 8100 =
        // 8545; distance is the stored total, not the tripled label value.
        int wrongSideCash = (int)(wrongSideDuration* 20);
        int highSpeedCash = (int)(highSpeedDuration* 21);
        int totalDistanceCash = (int)(totalDistance * 70);
        int closePassesCash = (int)(closePasses * 27);
        return  wrongSideCash + highSpeedCash + totalDistanceCash + closePassesCash;
	}

	void TotalScore (float speed_kmph)
	{
		if(!MyCarController.isDestroyPlayerCar)
		{
			// Adds 0.3 points per km/h per second.
			totalScore += speed_kmph * 0.3f * Time.deltaTime;
			scoreLabel.text = totalScore.ToString("F0");
			
			if(MyCarController.isClosePassing)
			{
				count_consecutive_passes++;
				MyCarController.isClosePassing = false;
				// The bonus grows with the streak: 100 on the first pass, then 200, then 300, each
				// added to the score.
				close_passes_bonus = (100*count_consecutive_passes);
				totalScore +=close_passes_bonus;
				isAnimateClosePassBonus = true;
			}
			
			// Both clauses need speed under 100 km/h and a streak, so any drop below 100 with a
			// streak ends it and hides the bonus label.
			if((MyCarController.speed_kmph<100 && count_consecutive_passes!=0)||(MyCarController.speed_kmph < 100 && count_consecutive_passes!=0 && MyCarController.isBrakePressed))
			{
				MyCarController.isClosePassing = false;
				count_consecutive_passes=0;
				if(closePassPointsLabel != null)
				closePassPointsLabel.alpha = 0;
			}
		}
	}

	void SaveScore ()
	{
		// Only a higher score replaces the stored best (a missing key reads 0) and is passed to
		// GoogleService.SubmitScore; the run's cash is added in every case.
		if(PlayerPrefs.GetFloat("score")<totalScore)
		{
			PlayerPrefs.SetFloat("score", totalScore);
			PlayerPrefs.Save();
			GoogleService.SubmitScore((long)(PlayerPrefs.GetFloat("score")),"YOUR_LEADERBOARD_ID");
		}
        PlayerPrefs.SetFloat("cash", PlayerPrefs.GetFloat("cash") + totalCash);
        PlayerPrefs.Save();
	}
	#region TimeTrialModeFuncs
	/// <summary>
	/// A frame-driven timer: adds deltaTime to totalTime, updates remainingTime, and returns true
	/// once the limit is reached, resetting totalTime to 0.
	/// </summary>
	bool WaitForSeconds(float waitingTimeInSeconds)
	{
		totalTime += Time.deltaTime;
		remainingTime = waitingTimeInSeconds - totalTime;
		if (totalTime >= waitingTimeInSeconds)
		{
			totalTime = 0f;
			return true;
		}
		else
			return false;
	}
	
	void countDownTime()
	{
		// isTimeUp turns true on the frame 100 s have elapsed, which stops Update calling this
		// again.
		GameController.isTimeUp = WaitForSeconds(100);
		remainingTimeText.GetComponent<UILabel>().text = remainingTime.ToString("F1");
		// Checking the tween's enabled state makes the red warning switch on once, at 10 s or less
		// remaining.
		if(remainingTime <= 10 && !remainingTimeText.GetComponent<TweenScale>().enabled)
		{
			remainingTimeText.GetComponent<TweenScale>().enabled = true;
			remainingTimeText.GetComponent<UILabel>().color = Color.red;
			timeText.GetComponent<TweenScale>().enabled = true;
			timeText.GetComponent<UILabel>().color = Color.red;
		}
	}
	#endregion
}
