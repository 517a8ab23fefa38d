using UnityEngine;

/// <summary>
/// Moves relative to the player by adding its own speed minus the player's speed each frame. It
/// reacts to front, side and back hits, then blinks its renderers and destroys itself.
/// </summary>
public class VehicleController : MonoBehaviour {
	public bool isStopNow;
	public bool isCollidedWithMyCar;
	public bool isStopped;
	public bool isThisVehicleDestroyPlayerCar;
	
	private bool isCarCollidedFromBack;
	private bool isCarCollidedWithLeft;
	private bool isCarCollidedWithRight;
	private bool isCarCollidedFromFront;
	[Range(0,10)]
	public float vehicle_speed;
	[Range(0,10)]
	public float original_speed;
	public ScreenBoundary screenBoundary;
	
	private int count_blinks;
	private Renderer[] rs;
	private int count;
	private int count_collisions;
	private float collision_stay_duration;
	
	private Vector3 velocity = Vector3.zero;
	private bool canIndicate;
	
	private int dir;
	private float current_vehicle_position_X;
	private float desired_vehicle_position_X;
	private bool isRotated;
	public bool isCrossingVehicle;
	
	private GameObject leftIndicator;
	private GameObject rightIndicator;
	
	private AutoControlVehicleInTraffic autoVehicleControllerScript;

	private float t;
	private float indicatorTime;
	private float zVelocity;

	// Use this for initialization
	void Start () 
	{
		count = 0;
		dir = 0;
		count_collisions = 0;
		if(gameObject.GetComponent<Renderer> () != null)
		{
			rs = gameObject.GetComponents<Renderer> ();
		}
		// When there are children, this list replaces the one above; GetComponentsInChildren also
		// returns the root's own renderers.
		if (gameObject.transform.childCount > 0)
		{
			rs = GetComponentsInChildren<Renderer>();
		}
		
		// Only a local rotation matching a 180 degree yaw marks the vehicle as rotated; any other
		// angle counts as same-direction.
		if(transform.localRotation == Quaternion.Euler(0, 180, 0))
		{
			isRotated = true;
		}
		else
		{
			isRotated = false;
		}
		
		// Any later difference from this value switches the indicators on.
		original_speed = vehicle_speed;
		
		canIndicate = true;
		
		autoVehicleControllerScript = GetComponent<AutoControlVehicleInTraffic>();
		
		// Mirrors the shadow's x offset so it stays on the same side after the 180 degree turn.
		if (isRotated && transform.FindChild("main_car_shadow") != null)
		{
			transform.FindChild ("main_car_shadow").localPosition = new Vector3 (transform.FindChild ("main_car_shadow").localPosition.x * -1.0f, transform.FindChild ("main_car_shadow").localPosition.y, transform.FindChild ("main_car_shadow").localPosition.z);
		}
		
		// Children named "Plane" and "Plane2" must exist, or this throws.
		leftIndicator           = transform.FindChild("Plane").gameObject;
		rightIndicator          = transform.FindChild("Plane2").gameObject;
		leftIndicator.SetActive (false);
		rightIndicator.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isCollidedWithMyCar)
		{
			PlayerCollidedFromFront ();
			if (!isCarCollidedFromFront)
			{
				PlayerCollidedByLeft();
				PlayerCollidedByRight ();
			}
			// Eases toward -0.02 with a 2 s smooth time. The slightly negative target lets speed
			// fall to or below the player's even when the player is at 0, so the stop check below
			// can fire.
			vehicle_speed = Mathf.SmoothDamp(vehicle_speed, -0.020f, ref zVelocity, 2.0f);
		}
		
		if (!isThisVehicleDestroyPlayerCar)
		{
			// Frozen while this vehicle holds the player-destroy flag, so it keeps its last
			// relative velocity.
			velocity.z = (vehicle_speed - MyCarController.current_speed);
		}

		if(isStopNow && vehicle_speed <= MyCarController.current_speed)
		{
			isStopped = true;
			isStopNow = false;
		}
		
		// count reaches 2 on the second collided frame, which requests the stop. dir is set only
		// by a front hit; after a side hit it stays 0 and no turn happens.
		if (isCollidedWithMyCar && !isStopNow && !isStopped)
		{
			if (count < 2)
			{
				count++;
			}
			
			if (count == 2)
			{
				isStopNow = true;
			}
			
			if (!isCarCollidedWithLeft && !isCarCollidedWithRight)
			{
				transform.Rotate (0.0f, 2.0f * dir, 0.0f);
			}
		}

		if (!GameController.isPaused)
		{
			// if vehicle get rotated for oncoming traffic logic
			if (autoVehicleControllerScript.isRotated)
			{
				// Oncoming traffic ignores velocity.z. It moves half its own speed plus the
				// player's speed per frame, not scaled by time: speed 4 and player 3 give 5 units
				// per frame.
				transform.position -=  new Vector3 (velocity.x, velocity.y, vehicle_speed/2 + MyCarController.current_speed);
			}
			
			// for normal same direction and crossing traffic
			else if (!autoVehicleControllerScript.isRotated)
			{
				transform.position +=  velocity;
			}
		}

		gameObject.transform.position = new Vector3(Mathf.Clamp(gameObject.transform.position.x,screenBoundary.xMin,screenBoundary.xMax),gameObject.transform.position.y,gameObject.transform.position.z);

		if (isStopped)
		{
			// Colliders go off at the third blink while blinking continues.
			if (count_blinks == 3)
			{
				Collider[] cs = GetComponents<Collider> ();
				
				foreach(Collider c in cs)
				{
					c.enabled = false;
				}
			}
			if (Input.touchCount <= 0)
			{
				MyCarController.isBrakePressed = false;
			}
			OnAndOffRenderer();
		}
		
		// Nine toggles at 0.09 s each, about 0.81 s, before removal.
		if (count_blinks > 8)
		{
			if (autoVehicleControllerScript.isAbleToChangeLane)
			{
				Lane1VehiclesController.isInstantiateChangingLaneVehicle = true;
			}
			
			Destroy (gameObject);
			MyCarController.isCarCollidedBySides = false;
		}
		
		// vehicle's speed indicator logic
		// vehicle indicates when it lowers its speed
		if (((original_speed != vehicle_speed) || isThisVehicleDestroyPlayerCar) && canIndicate)
		{
			Indicator();
		} 
		
		// otherwise switch indicators off
		else if (leftIndicator.activeInHierarchy || rightIndicator.activeInHierarchy)
		{
 			leftIndicator.SetActive(false);
 			rightIndicator.SetActive(false);
 			indicatorTime = 0.0f;
 		}

		// code that destroyed a vehicle that collided with player car from back
		if (isThisVehicleDestroyPlayerCar && !MyCarController.isDestroyPlayerCar)
		{
			Destroy(gameObject);
			MyCarController.isCarCollidedBySides = false;
		}
		
	}
	
	//for logic collided car indicator
	private void Indicator()
	{
		// Toggles once per frame, so the blink rate follows the frame rate. A side hit flashes
		// only that side; otherwise both stay on.
		if (indicatorTime <= 1f)
		{
			indicatorTime+=Time.deltaTime * 2.0f;
			if (leftIndicator && isCarCollidedWithLeft)
			{
				leftIndicator.SetActive(!leftIndicator.activeInHierarchy);
			}
			else if (rightIndicator && isCarCollidedWithRight)
			{
				rightIndicator.SetActive(!rightIndicator.activeInHierarchy);
			}
			else
			{
				leftIndicator.SetActive(true);
				rightIndicator.SetActive(true);
			}
		}
		else
		{
			canIndicate = false;
		}
	}
	
	#region Trigger Methods
	// On collision enter with other objects
	void OnCollisionEnter(Collision collisionInfo) 
	{
		// count_collisions is never reset, so only the first contact ever reaches the tagging
		// branches below. The back-bumper check runs on every contact without a side hit.
		count_collisions++;

		if (!isCarCollidedWithLeft && !isCarCollidedWithRight)
		{
			HitPlayerCarOnBack (collisionInfo);
		}

		if(count_collisions == 1)
		{
			if (collisionInfo.transform.tag == "PlayerCar" && transform.tag == "Vehicle" && !isThisVehicleDestroyPlayerCar)
			{
				canIndicate = true;

				// A same-direction vehicle hit at or under the second-gear limit is knocked aside;
				// a hit that no side of the player car made is a hit from its front.
				// Otherwise it claims the static destroy flag, which only one vehicle can hold.
				if(!isRotated && !isCrossingVehicle && !isCollidedWithMyCar && MyCarController.second_gear_speed_limit2 >= MyCarController.current_speed && !MyCarController.isDestroyPlayerCar)
				{
					isCollidedWithMyCar = true;
					isCarCollidedFromFront = !isCarCollidedWithLeft && !isCarCollidedWithRight && !isCarCollidedFromBack;
				}
				// vehicle directly touched player car from the back
				else if(!isCarCollidedFromBack && !MyCarController.isDestroyPlayerCar && !isThisVehicleDestroyPlayerCar)
				{
					isThisVehicleDestroyPlayerCar = true;
					MyCarController.isDestroyPlayerCar = true;
					
					if(isRotated || isCrossingVehicle)
					{
						MyCarController.collided_vehicle_speed = vehicle_speed/2 + MyCarController.current_speed;
					}
					
					// Runs after the branch above for a crossing vehicle that is not rotated.
					// Example: player 5, vehicle 2 gives 3.
					if(!isRotated)
					{
						MyCarController.collided_vehicle_speed = MyCarController.current_speed - vehicle_speed;
					}
				}
			}
	
			// vehicle touches car from Back Bumper 
			else if (collisionInfo.contacts.Length > 0
			&& collisionInfo.contacts[0].otherCollider.name == "BackPortionColllider"
			&& collisionInfo.transform.parent.tag == "PlayerCar" 
			&& transform.tag == "Vehicle" 
			&& !isThisVehicleDestroyPlayerCar)
			{
				canIndicate = true;
				
				if (!isRotated && !isCrossingVehicle && !isCollidedWithMyCar && MyCarController.second_gear_speed_limit2 >= MyCarController.current_speed && !MyCarController.isDestroyPlayerCar)
				{
					isCollidedWithMyCar = true;
				}
			}
		}
	}
	
	// for continuous hit by Player Car logic
	void OnCollisionStay(Collision collisionInfo)
	{
		if (collisionInfo.transform.tag == "PlayerCar")
		{
			collision_stay_duration += Time.deltaTime;
		}
		
	}
	
	// for continuous hit by Player Car logic
	void OnCollisionExit(Collision collisionInfo)
	{
		if (collisionInfo.transform.tag == "PlayerCar")
		{
			MyCarController.isCarCollidedBySides = false;
		}
	}
	
	// on trigger enter with other objects
	void OnTriggerEnter(Collider other) 
	{
		// The first side to trigger wins; the other side is ignored while it is set.
		if (other.tag == "LeftPortionOfMyCar" && !isCarCollidedWithRight)
		{
			isCarCollidedWithLeft = true;
		}
		if (other.tag == "RightPortionOfMyCar" && !isCarCollidedWithLeft)
		{
			isCarCollidedWithRight = true;
		}
	}
	
	// on trigger exit with other objects
	void OnTriggerExit(Collider other) 
	{
		// Once collided with the player car, the side flags stay latched.
		if (other.tag == "LeftPortionOfMyCar" && !isCollidedWithMyCar)
		{
			isCarCollidedWithLeft = false;
		}
		if (other.tag == "RightPortionOfMyCar" && !isCollidedWithMyCar)
		{
			isCarCollidedWithRight = false;
		}
	}
	#endregion
	
	#region Game Logics
	// using for self-illumination logic
	private void OnAndOffRenderer()
	{
		if (rs.Length > 0 && WaitForSeconds(0.09f))
		{
			foreach (Renderer r in rs)
			{
				r.enabled = !r.enabled;
			}
			count_blinks++;
		}
	}
	
	// for waiting seconds
	private float totalTime;
	/// <summary>
	/// Returns true once the accumulated time reaches the interval and drops the remainder. At 60
	/// fps, 0.09 s fires every 6th frame.
	/// </summary>
	bool WaitForSeconds(float waitingTimeInSeconds)
	{
		totalTime += Time.deltaTime;
		
		if (totalTime >= waitingTimeInSeconds)
		{
			totalTime = 0.0f;
			return true;
		}
		return false;
	}
	
	// for faith bounce logic (same direction vehicles)
	private void HitPlayerCarOnBack(Collision collision)
	{
		if(gameObject != null
		&& collision.contacts.Length > 0
		&& collision != null
		&& collision.contacts[0].otherCollider.name == "BackPortionColllider")
		{
			vehicle_speed -= 2;
			// Speed always ends at 0 here.
			vehicle_speed = 0;
			isCarCollidedFromBack = true;
		}
	}

	private void PlayerCollidedFromFront()
	{
		if(isCarCollidedFromFront)
		{
			velocity.x = transform.position.x;
			
			if (dir == 0)
			{
				// The integer max is exclusive, giving -1, 0 or 1. 0 becomes -1, so left is twice
				// as likely.
				dir = Random.Range (-1, 2);
			}
			if (dir == 0)
			{
				dir = -1;
			}
			
			velocity.x = 0.2f * dir;
		}
	}
	
	// hit by left portion of player car
	private void PlayerCollidedByLeft()
	{
		if(isCarCollidedWithLeft)
		{
			velocity.x = transform.position.x;
			
			if (isCarCollidedWithLeft)
			{
				// Starts turning only from an exact 0 yaw. The next check keeps turning while yaw
				// is above 355, about 5 degrees in all.
				if (gameObject.GetComponent<Transform>().eulerAngles.y == 0)
				{
					gameObject.GetComponent<Transform>().Rotate(0.0f, -10.0f * Time.deltaTime, 0.0f);
				}
			}
			
			if (transform.rotation.eulerAngles.y > 355)
			{
				gameObject.GetComponent<Transform>().Rotate(0.0f, -10.0f * Time.deltaTime, 0.0f);
			}
			
			velocity.x = -3 * Time.deltaTime;
		}
	}
	
	// hit by right portion of player car
	private void PlayerCollidedByRight()
	{
		if(isCarCollidedWithRight)
		{
			velocity.x = transform.position.x;
			
			// Turns until yaw reaches 7 degrees.
			if (transform.rotation.eulerAngles.y < 7f)
			{
				gameObject.GetComponent<Transform>().Rotate(0.0f, 10.0f * Time.deltaTime, 0.0f);
			}
			
			velocity.x = 3 * Time.deltaTime;
		}
	}
	#endregion
}
