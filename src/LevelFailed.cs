/*
 * Shows the level-failed panel and runs its home and replay buttons. While the level is failed and
 * alertPlane is active, LateUpdate hides the score container, slides the panel down and fills its
 * labels from the run's totals and the saved best values. A tap sets a pending flag and plays
 * "MoveUp". OnMoveUpAnimEnds then loads the previous scene or reloads the current one, and
 * afterwards turns touch back on.
 */
using UnityEngine;

public class LevelFailed : MonoBehaviour {
    public GameObject alertPlane;
    public GameObject pauseButton;
    public GameObject scoreDistContainer;

    Animator levelFailedAnim;
    bool isReplayPressed;
    bool isHomePressed;
     
    public GameObject score;
    public GameObject distance;
    public GameObject cash;
    public GameObject highScore;
    public GameObject totalCash;

    void Start () {
        isReplayPressed = false;
        isHomePressed = false;
        levelFailedAnim = GetComponent <Animator>();
    }

    void LateUpdate () {
        // The music is paused only while the score container is still shown; the block below hides
        // it in the same frame, so the pause does not repeat.
        if (GameController.isLevelFailed && scoreDistContainer.activeInHierarchy) {    
            DontDestroy.audioS.Pause ();
        }

        if (GameController.isLevelFailed && alertPlane.activeInHierarchy) {
            scoreDistContainer.SetActive ( false );
            levelFailedAnim.SetTrigger ("MoveDown");

            pauseButton.SetActive (false);

            score.GetComponent <UILabel>().text = "" + ScoreAndDist.totalScore.ToString ("F0");
            // The shown distance is total_travelled_dist times 3 with two decimals; for example,
            // 1.5 becomes "4.50  KM".
            distance.GetComponent <UILabel>().text = "" + (ScoreAndDist.total_travelled_dist * 3f).ToString ("F2") + "  KM";

            cash.GetComponent <UILabel>().text = "" + ScoreAndDist.totalCash.ToString ("F0");
            // PlayerPrefs returns 0 for missing keys, so a first run shows 0 here.
            highScore.GetComponent <UILabel>().text = "" + PlayerPrefs.GetFloat ("score").ToString ("F0");
            totalCash.GetComponent <UILabel>().text = "" + PlayerPrefs.GetFloat ("cash").ToString ("F0");
        }
    }

    /// <summary>
    /// Taps are ignored while isTouchEnable is false. The chosen action waits for the end of the
    /// MoveUp animation.
    /// </summary>
    public void OnHomeTap () {
        if (GameController.isTouchEnable) {
            isHomePressed = true;
            levelFailedAnim.SetTrigger ("MoveUp");
        }
    }

    public void OnRepalyTap () {
        if (GameController.isTouchEnable) {
            isReplayPressed = true;
            levelFailedAnim.SetTrigger ("MoveUp");
        }
    }

    public void LoadHomePage () {
        DontDestroy.audioS.clip = Resources.Load ("sounds/mainpagemusic", typeof (AudioClip)) as AudioClip;

        if (PlayerPrefs.GetInt ("MusicCount") == 1) {
            DontDestroy.audioS.Play ();
        }

        isHomePressed = false;
        GameController.isTouchEnable = false;
        DontDestroy.audioS.enabled = true ;

        // This loads the scene whose build index is one below the current one.
        Application.LoadLevel (Application.loadedLevel - 1);
    }

    public void Replay () {
        // Stopping before Play makes the clip restart from its beginning.
        DontDestroy.audioS.Stop ();

        if (PlayerPrefs.GetInt ("MusicCount") == 1) {
            DontDestroy.audioS.Play ();
        }
         
        scoreDistContainer.SetActive (true);
        isReplayPressed = false;
        GameController.isTouchEnable = false;
        Application.LoadLevel (Application.loadedLevel);
    }

    /// <summary>
    /// EnableTouch runs after either action, so the static touch flag is true again when the next
    /// scene starts.
    /// </summary>
    public void OnMoveUpAnimEnds () {
        if (isHomePressed) {
            LoadHomePage ();
        }

        if (isReplayPressed) {
            Replay ();
        }

        EnableTouch ();
    }

    public void EnableTouch () {
        GameController.isTouchEnable = true;
    }
}
