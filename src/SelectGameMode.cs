/*
 * Sets GameController's mode statics from PlayerPrefs in Awake, so they are in place before any
 * Start reads them.
 */
using UnityEngine;

public class SelectGameMode : MonoBehaviour
{
    bool isPressed;

    // Use this for initialization
    void Awake()
    {
        isPressed = false;
		// A missing "way" key reads 0, giving one-way mode with isDriveInLeft cleared.
		if (PlayerPrefs.GetInt("way") == 0)//1 ways
        {
            GameController.isOneWayMode = true;
            GameController.isTwoWayMode = false;
            GameController.isDriveInLeft = false;
        } else
        {
            // In free trial this branch changes nothing and the flags keep their earlier values;
            // otherwise Driving 1 means not driving on the left.
            if (!GameController.isFreeTrial)
            {
                GameController.isTwoWayMode = true;
                GameController.isOneWayMode = false;
                if (PlayerPrefs.GetInt("Driving") == 1)
                {
                    GameController.isDriveInLeft = false;
                } else
                {
                    GameController.isDriveInLeft = true;
                }
            }
        }
    }
}
