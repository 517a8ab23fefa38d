/*
 * Runs the action chosen on the pause menu once its animation ends, then turns touch input back on
 * through GameController.isTouchEnable. The chosen action is read from button flags on the
 * PauseUIManager attached to pause. Each action does one of these: resumes play and sound, opens
 * the settings panel, reloads the current scene, or loads the scene one index earlier with the
 * main-menu music. The continue, restart and main-menu flags are reset when they are handled.
 * OnGUI draws a full-screen "Loading..." button once a scene load has started. Start must run
 * first so the manager and AlertPlane are cached.
 */
using UnityEngine;


public class TouchEnableDisable : MonoBehaviour
{
    public GameObject pause;
    GameObject alertPlane;
    private PauseUIManager pauseUiManagerScript;

    private AsyncOperation ao;
    public Font myFont;
    public Color myColor;

    public void Start()
    {
        pauseUiManagerScript = pause.GetComponent<PauseUIManager>();
        alertPlane = GameObject.Find("AlertPlane");
    
    }


    public void EnableTouch() {
       
        GameController.isTouchEnable = true;
    
    }
    /// <summary>
    /// The flags are checked in a fixed order: continue, settings, restart, then main menu. If
    /// several flags are set, only the first one runs, and touch is re-enabled either way.
    /// </summary>
    public void OnPauseAnimEnds() {
        if (pauseUiManagerScript.isContinuePressed) {
            OnContinuePressed();
        }
        else if(pauseUiManagerScript.isSettingPressed)
        {
            OnSettingPressed();
        }
        else if(pauseUiManagerScript.isRestartPressed)
        {
            OnRestartPressed();
        }
        else if(pauseUiManagerScript.isMainMenuPressed)
        {
            OnMainMenuPressed();
        }


        EnableTouch();

    
    
    }
    
    public void OnContinuePressed() {

        // Background music resumes only when the saved MusicCount setting is 1. The car's engine
        // sound follows SoundCount below in the same way.
        if (PlayerPrefs.GetInt("MusicCount") == 1)
        { 
            DontDestroy.audioS.Play();
        }

        pauseUiManagerScript.isContinuePressed = false;
        GameController.isPaused = false;

        pauseUiManagerScript.pauseDialogue.SetActive(false);
        pauseUiManagerScript.settingContainer.SetActive(false);
        alertPlane.SetActive(false);

        pause.gameObject.SetActive(true);
        pauseUiManagerScript.settingContainer.SetActive(false);
        
        pauseUiManagerScript.playerCar.SetActive(true);

        if (PlayerPrefs.GetInt("SoundCount") == 1)
        {
            pauseUiManagerScript.playerCar.GetComponent<AudioSource>().Play();
        }


    }

    public void OnSettingPressed()
    {
        GameController.isPaused = true;
        alertPlane.SetActive(true);
        pauseUiManagerScript.pauseDialogue.SetActive(false);
        pauseUiManagerScript.settingContainer.SetActive(true);
    
    }

    public void OnRestartPressed()
    {
        DontDestroy.audioS.Stop();

        if (PlayerPrefs.GetInt("MusicCount") == 1)
        {
            DontDestroy.audioS.Play();
        }
        pauseUiManagerScript.isRestartPressed = false;

        // Storing the AsyncOperation makes ao non-null, which switches OnGUI to the loading
        // screen.
        ao = Application.LoadLevelAsync(Application.loadedLevel);
        pauseUiManagerScript.pauseDialogue.SetActive(false);
        alertPlane.SetActive(false);

    }

    public void OnMainMenuPressed()
    {
        pauseUiManagerScript.isMainMenuPressed = false;
        
        DontDestroy.audioS.enabled = true;
        DontDestroy.audioS.clip = Resources.Load("sounds/mainpagemusic", typeof (AudioClip)) as AudioClip ;

        if (PlayerPrefs.GetInt("MusicCount") == 1)
        {
            DontDestroy.PlayBGMusic();
        }

        // Loads the scene one build index below the current one; for example, from index 3 it
        // loads index 2.
        ao = Application.LoadLevelAsync(Application.loadedLevel - 1);
        alertPlane.SetActive(false);
    }

    void OnGUI()
    {
      
        {
    

            GUI.skin.button.font = myFont;
            // The button font scales with screen width, so a screen 1080 pixels wide gives size
            // 108.
            GUI.skin.button.fontSize = Screen.width / 10;

            if (ao != null)
                {

                    GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "Loading...");
                }
          
        }
    }


}
