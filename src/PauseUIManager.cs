/*
 * Runs the in-game pause menu. OnPausePressed, from a button or the Escape key, hides this object
 * and the player car, shows the dialogue and alert plane, sets GameController.isPaused and slides
 * the four dialogue buttons right. Each menu button acts only while GameController.isTouchEnable
 * is true, turns it off, sets its own pressed flag and slides the buttons left. Touch stays off
 * until EnableTouch turns it back on.
 */
using UnityEngine;

public class PauseUIManager : MonoBehaviour
{
	//Variables
	public GameObject pauseDialogue;
	/// <summary>
	/// pauseDialogue's children 0 to 3 must carry Animators for continue, setting, restart and main
	/// menu, in that order.
	/// </summary>
	public GameObject settingContainer;
	public GameObject playerCar;
	public GameObject alertPlane;
	public bool isContinuePressed,isSettingPressed,isMainMenuPressed,isRestartPressed;
	Animator continueAnimator,settingAnimator,mainMenuAnimator,restartAnimator;



	void Start ()
	{
		//Initialize all variables & gameobjects
		settingContainer.SetActive(false);
		pauseDialogue.SetActive(false);
		// Start overwrites the inspector values of playerCar and alertPlane by tag and by name.
		playerCar = GameObject.FindGameObjectWithTag("PlayerCar");
		alertPlane = GameObject.Find("AlertPlane");
		continueAnimator = pauseDialogue.transform.GetChild(0).GetComponent<Animator>();
		settingAnimator = pauseDialogue.transform.GetChild(1).GetComponent<Animator>();
		restartAnimator = pauseDialogue.transform.GetChild(2).GetComponent<Animator>();
		mainMenuAnimator = pauseDialogue.transform.GetChild(3).GetComponent<Animator>();
	}

	void Update()
	{
		// Holding Escape does not repeat the pause, because OnPausePressed deactivates this object
		// and its Update stops.
		if (Input.GetKey(KeyCode.Escape))
		{
			OnPausePressed();
		}
	}

	void triggersBegin()
	{
		continueAnimator.SetTrigger("MoveToLeft");
		settingAnimator.SetTrigger("MoveToLeft");
		restartAnimator.SetTrigger("MoveToLeft");
		mainMenuAnimator.SetTrigger("MoveToLeft");
	}

	public void OnPausePressed()
	{
		// No pause happens once the level has failed.
		if (!GameController.isLevelFailed)
		{
			GameController.isTouchEnable = false;
			gameObject.SetActive(false);
			playerCar.SetActive(false);
			pauseDialogue.SetActive(true);
			alertPlane.SetActive(true);
			GameController.isPaused = true;

			continueAnimator.SetTrigger("MoveToRight");
			settingAnimator.SetTrigger("MoveToRight");
			restartAnimator.SetTrigger("MoveToRight");
			mainMenuAnimator.SetTrigger("MoveToRight");
			// Music is paused only when the music preference is 1.
			if(PlayerPrefs.GetInt("MusicCount") == 1)
			{
				DontDestroy.audioS.Pause();
			}
		}

	}

	public void OnContinuePressed()
	{
		if (GameController.isTouchEnable)
		{
			isContinuePressed = true;
			GameController.isTouchEnable = false;

			// A first Continue only slides the buttons out; after Setting was pressed it resumes
			// play at once, restoring music, car sound and the hidden objects.
			if (!isSettingPressed)
			{
				triggersBegin();
			}

			if (isSettingPressed)
			{
				if(PlayerPrefs.GetInt("MusicCount") == 1)
				{
					DontDestroy.audioS.Play();
				}
				GameController.isTouchEnable = true;
				isContinuePressed = false;
				isSettingPressed = false;
				GameController.isPaused = false;
				pauseDialogue.SetActive(false);
				settingContainer.SetActive(false);
				alertPlane.SetActive(false);
				gameObject.SetActive(true);
				playerCar.SetActive(true);
				if(PlayerPrefs.GetInt("SoundCount") == 1)
				{
					playerCar.GetComponent<AudioSource>().Play();
				}
			}
		}
	}

	public void OnSettingPressed()
	{
		if (GameController.isTouchEnable)
		{
			isSettingPressed = true;
			GameController.isTouchEnable = false;
			triggersBegin();
		}
	}

	public void OnRestartPressed()
	{
		if (GameController.isTouchEnable)
		{
			isRestartPressed = true;
			GameController.isTouchEnable = false;
			triggersBegin();
		}
	}

	public void OnMainMenuPressed()
	{
		if (GameController.isTouchEnable)
		{
			isMainMenuPressed = true;
			GameController.isTouchEnable = false;
			triggersBegin();
		}
	}

	public void EnableTouch()
	{
		GameController.isTouchEnable = true;
	}
}
