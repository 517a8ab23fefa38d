/*
 * Runs the main menu as a chain of screens: home (ui_1), car selection (ui_2), route selection
 * (ui_3), and the endless or time-trial choice (endlessOrTime). Each screen switch shows its
 * panels and one pair of the eight bottom buttons. Every tap handler acts only while
 * DontDestroy.canTouch is true, and screen changes clear it, so one tap moves one screen until the
 * flag is raised again. Choices go into PlayerPrefs under "currentCar", "way" and "TimeTrial"
 * before PlayTap loads the next scene asynchronously. Escape steps back, and the car on its stand
 * spins all the time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Transform menuBox;	
    public Transform carNStand;
    private Vector3 showMenuPos, hideMenuPos, menuPos;
    private Vector3 v1, v2, v3, v4, v5;
	
    private RaycastHit hit;
    private float speed=4.5f, friction=0.5f, lerpSpeed = 1.1f, xDeg, yDeg;
	
    public GameObject ui_1, ui_2, ui_3;
    public GameObject buttomButtons;
    public GameObject settingsContainer, aboutContainer, helpContainer;
    public GameObject carBg;
    public GameObject carSelectionScrollBar;
    public GameObject uibg1_container,uibg2_container,uibg3_container;

    public GameObject endlessOrTime;
    public GameObject endlessOrTimeContainer;
    private UIScrollBar uiScrollBarScript;
    private AsyncOperation ao;

    public GameObject endless;
    public GameObject timeTravel;
    public GameObject endLessTimeNew;

    public Font myFont;
    public Color myColor;

    void Start()
    {
        showMenuPos = new Vector3(358, -72f, 0f);
        hideMenuPos = new Vector3(900, -72, 0f);
        menuPos = showMenuPos;

        // canTouch is raised only so that HomeTap's guard passes; HomeTap clears the flag itself,
        // and the line after it clears it again.
        DontDestroy.canTouch = true;

        HomeTap();
        DontDestroy.canTouch = false;
        uiScrollBarScript = carSelectionScrollBar.GetComponent<UIScrollBar>();
        // Restores the music volume, which PlayTap mutes before leaving the scene.
        DontDestroy.audioS.volume = 1f;
    }
	
    void Update()
    {
        RotateCar();

        //Back Button Code - Hardware
        if (ui_2.activeInHierarchy && Input.GetKey(KeyCode.Escape) && DontDestroy.canTouch)
        {
            BackTap_1();
        }
        // Because BackTap_1 and BackTap_2 clear canTouch, going back from one screen cannot chain
        // into a second back step in the same frame.
        if (ui_3.activeInHierarchy && Input.GetKey(KeyCode.Escape) && DontDestroy.canTouch)
        {
            BackTap_2();
        }
        if (endlessOrTime.activeInHierarchy && Input.GetKey(KeyCode.Escape) && DontDestroy.canTouch)
        {
            BackTap_3();
        }
    }
	
    void RotateCar()
    {
        // Turns the stand 40 degrees per second about y, independent of frame rate.
        carNStand.localEulerAngles=new Vector3(0, carNStand.localEulerAngles.y +  Time.deltaTime * 40, 0);
    }
	
    public void ExitTap()
    {
        Application.Quit();
    }
	
    public void HomeTap()
    {
        if (DontDestroy.canTouch)
        {
            if (uibg1_container.activeInHierarchy)
                uibg1_container.SetActive(false);

            carBg.SetActive(true);
            ui_1.SetActive(true);
            ui_2.SetActive(false);
            ui_3.SetActive(false);
            endlessOrTime.SetActive(false);
            // The bottom-button children come in pairs by screen: 0-1 home, 2-3 car selection, 4-5
            // route, 6-7 mode choice.
            buttomButtons.transform.GetChild(0).gameObject.SetActive(true);
            buttomButtons.transform.GetChild(1).gameObject.SetActive(true);
            buttomButtons.transform.GetChild(2).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(3).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(4).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(5).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(6).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(7).gameObject.SetActive(false);
            carNStand.gameObject.SetActive(true);
            settingsContainer.SetActive(false);
            aboutContainer.SetActive(false);
            DontDestroy.canTouch = false;
        }
    }
	
    public void StartTap()
    {
        // This container is hidden unconditionally before the guard, so the check inside always
        // sees it as inactive.
        uibg2_container.SetActive(false);
        if (DontDestroy.canTouch)
        {
            if (uibg2_container.activeInHierarchy)
                uibg2_container.SetActive(false);

            carBg.SetActive(false);
            ui_1.SetActive(false);
            ui_2.SetActive(true);
            ui_3.SetActive(false);          
            endlessOrTime.SetActive(false);
            buttomButtons.transform.GetChild(0).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(1).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(2).gameObject.SetActive(true);
            buttomButtons.transform.GetChild(3).gameObject.SetActive(true);
            buttomButtons.transform.GetChild(4).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(5).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(6).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(7).gameObject.SetActive(false);
            carNStand.gameObject.SetActive(false);
            settingsContainer.SetActive(false);
            helpContainer.SetActive(false);
            aboutContainer.SetActive(false);
            DontDestroy.canTouch = false;
        }
    }

    public void BackTap_1()
    {
        if (DontDestroy.canTouch)
        {
            #pragma warning disable 0618
            ao = Application.LoadLevelAsync(Application.loadedLevel);
            #pragma warning restore 0618
            DontDestroy.canTouch = false;
        }
    }

    public void ModeTap()
    {
        uibg3_container.SetActive(false);
        if (DontDestroy.canTouch)
        {
            if (uibg3_container.activeInHierarchy)
                uibg3_container.SetActive(false);

            ui_1.SetActive(false);
            ui_2.SetActive(false);
            ui_3.SetActive(true);
            endlessOrTime.SetActive(false);
            buttomButtons.transform.GetChild(0).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(1).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(2).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(3).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(4).gameObject.SetActive(true);
            buttomButtons.transform.GetChild(5).gameObject.SetActive(true);
            buttomButtons.transform.GetChild(6).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(7).gameObject.SetActive(false);
            DontDestroy.canTouch = false;

            // The car index is value * steps, truncated, except that a value of exactly 1 uses
            // steps - 1. With 4 steps, 0.333 gives 1, 0.667 gives 2 and 1 gives 3.
            float index = uiScrollBarScript.value * uiScrollBarScript.numberOfSteps;
            if (uiScrollBarScript.value == 1)
            {
                index = uiScrollBarScript.value * (uiScrollBarScript.numberOfSteps - 1);
            }

            // A "LockedCar" + index value of 1 means the car is owned. An unowned selection falls
            // back to the stored "currentCar".
            if (PlayerPrefs.GetInt("LockedCar" + (int)index) == 1)
            {
                DontDestroy.playerCarIndex = (int)index;
                PlayerPrefs.SetInt("currentCar", DontDestroy.playerCarIndex);
            }
            else
            {
                DontDestroy.playerCarIndex = PlayerPrefs.GetInt("currentCar");
            }
        }
    }

    public void BackTap_2()
    {
        if (DontDestroy.canTouch)
        {
            StartTap();
            DontDestroy.canTouch = false;
        }
    }

    public void BackTap_3()
    {
        if (DontDestroy.canTouch)
        {
            ModeTap();
            DontDestroy.canTouch = false;
        }
    }

    public void OnNextTap()
    {
        endlessOrTimeContainer.SetActive(false);
        if (DontDestroy.canTouch)
        {
            if (endlessOrTimeContainer.activeInHierarchy)
                endlessOrTimeContainer.SetActive(false);

            ui_1.SetActive(false);
            ui_2.SetActive(false);
            ui_3.SetActive(false);
            endlessOrTime.SetActive(true);
            buttomButtons.transform.GetChild(0).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(1).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(2).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(3).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(4).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(5).gameObject.SetActive(false);
            buttomButtons.transform.GetChild(6).gameObject.SetActive(true);
            buttomButtons.transform.GetChild(7).gameObject.SetActive(true);
            DontDestroy.canTouch = false;
            // The route index is saved as soon as the mode screen opens, and saved again in
            // PlayTap.
            PlayerPrefs.SetInt("way", ui_3.GetComponent<UIBG>().Way());
        }
    }

    public void PlayTap()
    {
        if (DontDestroy.canTouch)
        {
            if (DontDestroy.audioS != null)
                DontDestroy.audioS.volume = 0f;
            // Loads the scene that follows this one in build order; ao becoming non-null switches
            // on the loading overlay in OnGUI.
            ao = Application.LoadLevelAsync(Application.loadedLevel + 1);
            PlayerPrefs.SetInt("way", ui_3.GetComponent<UIBG>().Way());
            // This overwrites whatever "TimeTrial" value the endless or time-trial clicks stored,
            // so the controller's answer is the one the next scene reads.
            PlayerPrefs.SetInt("TimeTrial", endLessTimeNew.GetComponent<EndLessTimeController>().Way());
            DontDestroy.canTouch = false;
        }
    }
	
    public void SettingsTap()
    {
        if (DontDestroy.canTouch)
        {
            helpContainer.SetActive(false);
            // The settings, about and help toggles each close the other two panels, so at most one
            // is open, and none of them clears canTouch.
            settingsContainer.SetActive(!settingsContainer.activeInHierarchy);
            aboutContainer.SetActive(false);
        }
    }
	
    public void AboutTap()
    {
        if (DontDestroy.canTouch)
        {
            settingsContainer.SetActive(false);
            helpContainer.SetActive(false);
            aboutContainer.SetActive(!aboutContainer.activeInHierarchy);
        }
    }

    public void HelpTap()
    {
        if (DontDestroy.canTouch)
        {
            settingsContainer.SetActive(false);
            aboutContainer.SetActive(false);
            helpContainer.SetActive(!helpContainer.activeInHierarchy);
        }
    }

    public void MoreGamesTap()
    {
        if (DontDestroy.canTouch)
            Application.OpenURL("https://www.google.co.in");
    }
    public void RateItTap()
    {
        if (DontDestroy.canTouch)
            Application.OpenURL("https://www.facebook.com");
    }

    void OnGUI()
    {
        GUI.skin.button.font = myFont;
        // The button font scales with screen width; an 800-pixel screen gives size 80.
        GUI.skin.button.fontSize = Screen.width / 10;
		
        if (ao != null)
        {
            // Once a load has started, the full-screen button covers the menu and takes the clicks
            // until the scene changes.
            GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "Loading...");
        }
    }

    void ForwardScroll()
    {
    }

    void BackwardScroll()
    {
    }

    void Pause()
    {

    }

    public void OnEndLessClick()
    {
        if (DontDestroy.canTouch)
        {
            print("endless");
            PlayerPrefs.SetInt("TimeTrial", 0);
            // Only the chosen option's scale tween runs, which marks it as selected.
            endless.GetComponent<TweenScale>().enabled = true;
            timeTravel.GetComponent<TweenScale>().enabled = false;
        }
    }

    public void OnTimeTravelClick()
    {
        if (DontDestroy.canTouch)
        {
            print("time trial");
            PlayerPrefs.SetInt("TimeTrial", 1);
            timeTravel.GetComponent<TweenScale>().enabled = true;
            endless.GetComponent<TweenScale>().enabled = false;
        }
    }
}
