/*
 * Steers the car by device tilt by writing the shared steering flags on the MultiTouches component
 * of the same GameObject. Each frame it copies the "Accelero" preference into isAccelerometerMode
 * and swaps the visible controls between the touch buttons and the tilt panel. In tilt mode it
 * sets isMoveToLeft or isMoveToRight from the accelerometer's x-axis and adds to
 * touchTimeDuration. Start needs MultiTouches on this object and objects named "NavigationTilt"
 * and "NavigationTouch" active in the scene, since GameObject.Find only returns active objects.
 */
using UnityEngine;

public class AccelerometerInput : MonoBehaviour {
	
	
	float iPx;
	/// <summary>
	/// Dead zone along x: a reading of 0.05 clears both flags, while 0.1 steers right.
	/// </summary>
	float moveThreshold=0.07f;

	GameObject touchNavigation,tiltNavigation,left,right,brake2 ,brake, buttons;
	MultiTouches multiTouchesScript;
	
	void Start ()
	{
		moveThreshold=0.07f;
		multiTouchesScript=this.GetComponent<MultiTouches>();
		// Start forces tilt mode; Update then corrects it from the "Accelero" preference on the
		// first frame.
		multiTouchesScript.isAccelerometerMode=true;
		left=multiTouchesScript.left;
		right=multiTouchesScript.right;
		buttons=GameObject.Find("Buttons");
		brake=multiTouchesScript.brake;
		brake2=multiTouchesScript.brake2;
		tiltNavigation=GameObject.Find("NavigationTilt");
		touchNavigation=GameObject.Find("NavigationTouch");
		touchNavigation.SetActive(false);
		tiltNavigation.SetActive(false);
	}

	void Update ()
	{
		if(PlayerPrefs.GetInt("Accelero")==1 && !multiTouchesScript.isAccelerometerMode)
		{
			multiTouchesScript.isAccelerometerMode=true;
		}
		if(PlayerPrefs.GetInt("Accelero")==0 &&  multiTouchesScript.isAccelerometerMode)
		{
			multiTouchesScript.isAccelerometerMode=false;
		}
		// Whether the left button is active marks which control set is showing, so each swap runs
		// once per mode change rather than every frame.
		if(multiTouchesScript.isAccelerometerMode && left.activeInHierarchy)
		{
			left.SetActive(false);
			right.SetActive(false);
			brake.SetActive(false);
			brake2.SetActive(true);

			touchNavigation.SetActive(false);
			tiltNavigation.SetActive(true);
		}
		else if(!multiTouchesScript.isAccelerometerMode && !left.activeInHierarchy)
		{
			left.SetActive(true);
			right.SetActive(true);
			brake.SetActive(true);
			brake2.SetActive(false);
			touchNavigation.SetActive(true);
			tiltNavigation.SetActive(false);
		}

		// Covers touch mode while the left button is already active, as happens right after Start
		// hides both panels.
		if(!multiTouchesScript.isAccelerometerMode && !touchNavigation.activeInHierarchy)
		{
			touchNavigation.SetActive(true);
			tiltNavigation.SetActive(false);
		}

		if (multiTouchesScript.isAccelerometerMode) 
		{
			
			iPx = Input.acceleration.x;
			if(Mathf.Abs(iPx) > moveThreshold)
			{
				// Once a direction is set it is not rewritten while it holds; tilting past the
				// threshold the other way flips both flags. Right steering is not set once the
				// player car is destroyed.
				if (iPx > 0 && !multiTouchesScript.isMoveToRight && !MyCarController.isDestroyPlayerCar)
				{
					multiTouchesScript.isMoveToRight=true;
					multiTouchesScript.isMoveToLeft=false;
				}
				else if (iPx < 0 && !multiTouchesScript.isMoveToLeft)
				{
					multiTouchesScript.isMoveToLeft=true;
					multiTouchesScript.isMoveToRight=false;
				}
			}
			else
			{
				// Inside the dead zone both flags clear and the hold timer resets to zero.
				multiTouchesScript.isMoveToRight=false;
				multiTouchesScript.isMoveToLeft=false;
				multiTouchesScript.touchTimeDuration = 0;
			}
			// touchTimeDuration counts how long a steer has been held, about 0.5 after 30 frames
			// at 60 fps, and timeSinceUpped stays zero meanwhile.
			if(multiTouchesScript.isMoveToRight || multiTouchesScript.isMoveToLeft)
			{
				if(multiTouchesScript.timeSinceUpped!=0)
				{
					multiTouchesScript.timeSinceUpped=0;
				}
				multiTouchesScript.touchTimeDuration += Time.deltaTime;
			}
		}
	}
}
