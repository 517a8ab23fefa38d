/*
 * Drives a speedometer sprite's fill and a speed label from MyCarController statics each frame,
 * turning both red near the fourth-gear limit and green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedMeter : MonoBehaviour
{

    Text speedText;
    Image speedoMeter;

#pragma warning disable 0649
    public GameObject speedoMeterObj;
    public GameObject speedLabelObj;

    UISprite uiSpeedoMeterSprite;
    UILabel speedLabel;

    // Use this for initialization
    void Start()
    {
        uiSpeedoMeterSprite = speedoMeterObj.GetComponent<UISprite>();
        speedLabel = speedLabelObj.GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (uiSpeedoMeterSprite)
        {
            // InverseLerp clamps to 0–1; e.g. a limit of 38 gives a range of 0 to 40, so speed 30
            // fills 0.75.
            uiSpeedoMeterSprite.fillAmount = Mathf.InverseLerp(0, MyCarController.fourth_gear_speed_limit2 + 2f, MyCarController.current_speed);
            // Red within 3 of the limit, e.g. a limit of 38 turns red above 35; the green check
            // only reassigns when the colour differs.
            if (MyCarController.current_speed > MyCarController.fourth_gear_speed_limit2 - 3f)
            {
                uiSpeedoMeterSprite.color = Color.red;
            }
            else if (uiSpeedoMeterSprite.color != Color.green)
            {
                uiSpeedoMeterSprite.color = Color.green;
            }
        }

        // Tests the GameObject reference rather than the cached label component.
        if (speedLabelObj)
        {
            // At zero speed the label keeps its last text.
            if (MyCarController.speed_kmph > 0)
            {
                speedLabel.text = MyCarController.speed_kmph.ToString("0");
            }
            if (MyCarController.current_speed > MyCarController.fourth_gear_speed_limit2 - 3f)
            {
                speedLabel.color = Color.red;
            }
            else if (speedLabel.color != Color.green)
            {
                speedLabel.color = Color.green;
            }
        }
    }
}
