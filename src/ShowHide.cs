/*
 * Slides two HUD panels along local x at 500 units per second from MyCarController state:
 * highSpeed moves in at 100 km/h or more and back out below it, while wrongSide moves in while on
 * the wrong side without braking and back out once off it.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour
{
	public GameObject highSpeed;
	public GameObject wrongSide;
	float movingSpeed = 500;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (MyCarController.speed_kmph < 100)
		{
			// The bound is checked before the step, so a panel can pass it by up to one frame's
			// movement.
			if (highSpeed.transform.localPosition.x < 1280)
			{
				highSpeed.transform.localPosition += new Vector3(movingSpeed * Time.deltaTime, 0, 0);
			}
		} else if (MyCarController.speed_kmph >= 100)
			{
				if (highSpeed.transform.localPosition.x > 1174.4f)
				{
					highSpeed.transform.localPosition -= new Vector3(movingSpeed * Time.deltaTime, 0, 0);
				}
			}
		if (MyCarController.areYouOnWrongSide && !MyCarController.isBrakePressed)
		{
			if ( wrongSide.transform.localPosition.x >= 0)
			{
				wrongSide.transform.localPosition -= new Vector3(movingSpeed * Time.deltaTime, 0, 0);
			}
		}else if(!MyCarController.areYouOnWrongSide)
			{
				if (wrongSide.transform.localPosition.x <= 161)
				{
					wrongSide.transform.localPosition += new Vector3(movingSpeed * Time.deltaTime, 0, 0);
				}
			}
	}
}
