/*
 * Holds game mode and run state as static flags that other scripts read and write.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    public static bool isOneWayMode;
    public static bool isTwoWayMode;
    public static bool isDriveInLeft;
    public static bool isInstantiateCrossingVehicles;
    public static bool isCrossingInScene;
    GameObject timeTrialTimer;
    public static int crossingVehicleDecider;
    public static float crossingWaitTime ;
    public static float crossingCurrentTimeDuration;

    public static bool isPaused ;
    public static bool isFreeTrial;
    public static bool isLevelFailed;
    public static bool isTouchEnable;
    public static bool isTimeTrial;
    public static bool isTimeUp;

    /// <summary>
    /// Statics outlive a scene, so Awake resets them on each load; crossingVehicleDecider and
    /// isInstantiateCrossingVehicles are not reset here and keep their earlier values.
    /// </summary>
    void Awake()
    {
        isOneWayMode = false;
        isTwoWayMode = false;
        isDriveInLeft = false;
        isPaused = false;

        isLevelFailed = false;
        isFreeTrial = false;
        isTouchEnable = false;

        crossingWaitTime =0;
        crossingCurrentTimeDuration = 0;
        isCrossingInScene = false;

        isTimeTrial = false;
        isTimeUp = false;

        // Time-trial mode is on only when the saved TimeTrial preference is exactly 1.
        if (PlayerPrefs.GetInt("TimeTrial") == 1)
        {
            isTimeTrial = true;
        }
		
	}
}
