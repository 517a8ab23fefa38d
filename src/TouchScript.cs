/*
 * Lets devices without an accelerometer drive the car from the keyboard while the game is not
 * paused. Each frame, the down arrow sets the static brake flag in MyCarController. The left and
 * right arrows set the steering fields of the MultiTouches component on the same object, and their
 * hold time builds up in that component.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchScript : MonoBehaviour {
	GameObject left;
	GameObject right;
	public ScreenBoundary screenBoundary2;
	float touchTimeDuration;
	bool isRightPressed;
	bool isLeftPressed;

	float newPointOn_x;

	Rigidbody myCarRigidBody;
    GameObject upperPartOfMyCar;

    float timeSinceUpped;
	float rotation_speed = 15f;

	MultiTouches multiTouchesScript;

	public static bool isDown = false;

	float refVelocity;
	float refVelocity2;

    // Use this for initialization
    void Start () {
		// Update relies on this reference, so the same GameObject needs a MultiTouches component.
		multiTouchesScript = GetComponent<MultiTouches> ();
	}
	
	// Update is called once per frame
	void Update () {
			
		if (!GameController.isPaused) {
			if (!SystemInfo.supportsAccelerometer) {
				// The brake flag is written only when it changes, so it stays true while the key
				// is held and clears on release.
				if (Input.GetKey (KeyCode.DownArrow) && !MyCarController.isBrakePressed) {
					MyCarController.isBrakePressed = true;
                } else if (MyCarController.isBrakePressed && !Input.GetKey (KeyCode.DownArrow)) {
					MyCarController.isBrakePressed = false;
				}

				if (Input.GetKey (KeyCode.RightArrow)) {
					multiTouchesScript.isMoveToRight = true;
					multiTouchesScript.isMoveToLeft = false;
					multiTouchesScript.touchTimeDuration += Time.deltaTime;
					multiTouchesScript.timeSinceUpped = 0f;

				} 
				// This block runs after the right-arrow one, so when both arrows are held, left
				// wins and touchTimeDuration grows by two deltaTimes per frame.
				if (Input.GetKey (KeyCode.LeftArrow)) {
					multiTouchesScript.isMoveToLeft = true;
					multiTouchesScript.isMoveToRight = false;
					multiTouchesScript.touchTimeDuration += Time.deltaTime;
					multiTouchesScript.timeSinceUpped = 0f;
				} 
				if (!SystemInfo.supportsAccelerometer) {
					// With neither arrow held, steering and both timers reset to zero.
					if (!Input.GetKey (KeyCode.LeftArrow) && !Input.GetKey (KeyCode.RightArrow)) {
						multiTouchesScript.isMoveToRight = false;
						multiTouchesScript.isMoveToLeft = false;
						multiTouchesScript.touchTimeDuration = 0f;
						multiTouchesScript.timeSinceUpped = 0f;
					}

				}
			} 
		}
    }

	void FixedUpdate(){
        
	}
}
