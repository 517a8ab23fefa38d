/*
 * Turns screen touches on the Left, Right, Brake and Brake2 objects into steering and braking for
 * the player's car, and leans the car body and its top part to match. Update raycasts every touch
 * and rebuilds the set of touched buttons. It turns that set into isLeftPressed/isRightPressed,
 * then into isMoveToLeft/isMoveToRight, and it also writes MyCarController.isBrakePressed.
 * FixedUpdate then calls MoveToLeft or MoveToRight, which set a sideways Rigidbody velocity and
 * lean the car, or it coasts the velocity to zero once no direction is held. touchTimeDuration
 * links the two: zero means not steering, and its growth ramps up the sideways speed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiTouches: MonoBehaviour
{
 /// <summary>
 /// Only colliders on these layers can be hit by the touch raycasts, so the button objects must sit
 /// on one of them.
 /// </summary>
 public  LayerMask touchInputMask;
    private GameObject[] oldTouches;
    /// <summary>
    /// Sideways range for the car: Update clamps x into it every frame, and MoveToLeft/MoveToRight
    /// treat reaching either end as hitting the road edge.
    /// </summary>
    public ScreenBoundary2 screenBoundary2;

    public GameObject left, right, brake, brake2, buttons;//here we took only buttons not panel
    private bool isLeftPressed = false, isRightPressed = false;
    public bool isMoveToLeft = false, isMoveToRight = false;
    /// <summary>
    /// True while any touch is on screen; cleared when there are none on a device with an
    /// accelerometer.
    /// </summary>
    public static bool isDown;
    private bool isBrakeMusicPlayed = false;
    /// <summary>
    /// Blend factor for coasting in FixedUpdate. It grows while no direction is held and any touch
    /// resets it to 0, so each new coast starts gently.
    /// </summary>
    public float timeSinceUpped;
    /// <summary>
    /// Seconds a direction has been held; 0 means not steering, which triggers straightening in
    /// Update and coasting in FixedUpdate.
    /// </summary>
    public float touchTimeDuration;
    private float refVelocity2, refVelocity;
    /// <summary>
    /// Static copies of MyCarController's gear limits, filled in Start and read by Update and the
    /// move methods.
    /// </summary>
    public static float fourth_gear_speed_limit, third_gear_speed_limit;
    //used to move the car
    private Rigidbody myCarRigidBody;
    //used to rotate car upper part
    private GameObject upperPartOfMyCar;
    private GameObject sideHitSoundObj;
    /// <summary>
    /// Rotation target for the whole car, shared by MoveToLeft, MoveToRight and the road-edge block
    /// in Update.
    /// </summary>
    private Quaternion target;
    /// <summary>
    /// Rotation target for the car's top part, shared in the same way as target.
    /// </summary>
    private Quaternion target2;
    /// <summary>
    /// Set true by the move methods on the first frame the car is at a boundary; while true Update
    /// keeps straightening the car, and it clears when steering stops or the car leaves the edge.
    /// </summary>
    public static bool isRoadEndsHere;
    /// <summary>
    /// Slerp rate factor for all leaning; Update sets it to 3 below third-gear speed and 6 above.
    /// </summary>
    public float rotation_speed = 10.0f;
    public bool isAccelerometerMode;
    /// <summary>
    /// Button objects touched in the current frame, each at most once; rebuilt on every frame that
    /// has touches.
    /// </summary>
    List<GameObject> touchList = new List<GameObject>();
    private MyCarController mycarControllerScript;
    private RaycastHit hit1;

            private void Awake()
            {
                // GameObject.Find matches by name, so renaming these scene objects leaves the
                // fields null and breaks later calls on them.
                left = GameObject.Find("Left");
                right = GameObject.Find("Right");
                buttons = GameObject.Find("Buttons");
                brake = GameObject.Find("Brake");
                brake2 = GameObject.Find("Brake2");
                // The side-hit sound object is looked up only here, not in Start.
                sideHitSoundObj = GameObject.Find("GameObject");
            }

    void Start()
        {
        isBrakeMusicPlayed = false;
        left = GameObject.Find("Left");
        right = GameObject.Find("Right");
        buttons = GameObject.Find("Buttons");
        brake = GameObject.Find("Brake");
        brake2 = GameObject.Find("Brake2"); 

        Input.multiTouchEnabled = true;
        myCarRigidBody = GetComponent<Rigidbody>();

        // The top part is the child tagged MyCarTop; if several match the last one wins, and if
        // none matches Update fails on the null reference.
        foreach (Transform child in transform)
        {
            if (child.transform.tag == "MyCarTop")
            {
                upperPartOfMyCar = child.gameObject;
            }
        }

        // MyCarController must be on the same object; its limits are copied into the statics so
        // the rest of this class can read them directly.
        third_gear_speed_limit = GetComponent<MyCarController>().third_gear_speed_limit;
        fourth_gear_speed_limit = GetComponent<MyCarController>().fourth_gear_speed_limit;

        mycarControllerScript = GetComponent<MyCarController>();
    }

    void Update()
    {
        if (!GameController.isPaused)
        {
            // Only x is clamped; a move step may push past a boundary and this pulls the car back
            // on the next frame.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, screenBoundary2.xMin, screenBoundary2.xMax),
                                               transform.position.y, transform.position.z);

            //3 if slower 6 if faster
            if (MyCarController.current_speed < third_gear_speed_limit)
            {
                rotation_speed = 3.0f;
            }
            else
            {
                if (rotation_speed != 6.0f)
                    rotation_speed = 6.0f;
            }

            //just to avoid random isbrakepressed=true
            if (Input.touchCount <= 0 && SystemInfo.supportsAccelerometer)
            {
                isDown = false;
                MyCarController.isBrakePressed = false;
            }

            // No direction was held last frame, so the car eases back to straight at half the lean
            // rate.
            if (touchTimeDuration == 0)
            {
                isRoadEndsHere = false;
                // These targets are locals, so the target and target2 fields used by the move
                // methods keep their values.
                Quaternion target = Quaternion.identity;
                    transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * (rotation_speed / 2));

                    // The top part is left alone during a gear change so that
                    // MyCarController.GearUp's tilt is not fought.
                    if (!MyCarController.isGearUpNow)
                    {
                        Quaternion target2 = Quaternion.identity;
                        upperPartOfMyCar.transform.localRotation = Quaternion.Slerp(upperPartOfMyCar.transform.localRotation, target2,
                                                                                            Time.deltaTime * rotation_speed / 2);
                    }
            }

            if (Input.touchCount > 0)
            {
                // Any touch restarts the coasting blend used in FixedUpdate.
                timeSinceUpped = 0;
                isDown = true;

                //clear the collected touch objects in the list variable
                touchList.Clear();
           
                foreach (Touch touch in Input.touches)
                {
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
                    // The fourth argument is a layer mask, so only colliders on touchInputMask
                    // layers can be hit by a touch ray, at any distance.
                    if (Physics.Raycast(ray, out hit1, Mathf.Infinity, touchInputMask))
                    {
                        // In accelerometer mode, hits on Left and Right are ignored, so only the
                        // brake buttons count.
                        if ((((hit1.transform.name == "Left") && !isAccelerometerMode) ||
                            ((hit1.transform.name == "Right") && !isAccelerometerMode) ||
                       (hit1.transform.name == "Brake")|| (hit1.transform.name == "Brake2")))
                        {

                                            GameObject touchedObject = hit1.transform.gameObject;
                                            //now each item of list will be touched game object in each frame
                                            //using the below if else statements we set left and right to true or false
                                            if (!touchList.Contains(touchedObject))
                                            {
                                                touchList.Add(touchedObject);
                                            }
                        }                               

                    }
                }

                // A direction stays pressed only while its object is still touched. Clearing it
                // here, before the loop below, lets the other direction take over in the same
                // frame.
                if (!touchList.Contains(GameObject.Find("Left")) && isLeftPressed)
                {
                    isLeftPressed = false;
                }
                if (!touchList.Contains(GameObject.Find("Right")) && isRightPressed)
                {
                    isRightPressed = false;
                }

                // Each mode releases the brake based on its own button: Brake2 in accelerometer
                // mode, Brake otherwise.
                if (isAccelerometerMode)
                {
                    if (!touchList.Contains(GameObject.Find("Brake2")))
                    {
                        MyCarController.isBrakePressed = false;
                    }

                } 
                else if (!isAccelerometerMode)
                {
                    if (!touchList.Contains(GameObject.Find("Brake")))
                    {
                        MyCarController.isBrakePressed = false;
                    }                       
                }

                foreach (GameObject item in touchList)
                {
                    // A direction is taken only when neither is held, so the first one pressed
                    // wins. Example: holding Left and then adding Right keeps Left; lifting Left
                    // clears isLeftPressed above, and Right is taken in this same loop.
                    if (item.transform.name == "Left" && !isRightPressed && !isLeftPressed)
                        isLeftPressed = true;
                    else if (item.transform.name == "Right" && !isLeftPressed && !isRightPressed)
                        isRightPressed = true;
                    if ((item.transform.name == "Brake" || item.transform.name == "Brake2"))
                    {
                        // Only the change from released to pressed sets the flag and starts the
                        // sound, so the clip starts once per press.
                        if (!MyCarController.isBrakePressed)
                        {

                            MyCarController.isBrakePressed = true;
                            print("brake pressed1111111=" + item.transform.name);
                            // SoundCount 1 plays the button's clip and 0 stops it; the touched
                            // button needs an AudioSource.
                            if (PlayerPrefs.GetInt("SoundCount") == 1)
                            {
                                if (!item.GetComponent<AudioSource>().isPlaying)
                                    item.GetComponent<AudioSource>().Play();
                            }
                            else if (PlayerPrefs.GetInt("SoundCount") == 0)
                            {
                                item.GetComponent<AudioSource>().Stop();
                            }
                        }
                    }
                }
            }
            else
            {
                // Release when all fingers are up in button mode: both directions and the brake
                // clear together, and any playing brake clip stops.
                if (!isAccelerometerMode && SystemInfo.supportsAccelerometer)
                {
                    isLeftPressed = false;
                    isRightPressed = false;
                    MyCarController.isBrakePressed = false;
                    if (brake.activeInHierarchy)
                    {
                        if (brake.GetComponent<AudioSource>().isPlaying)
                        {
                            brake.GetComponent<AudioSource>().Stop();
                        }
                    }
                    if (brake2.activeInHierarchy)
                    {
                        if (brake2.GetComponent<AudioSource>().isPlaying)
                        {
                            brake2.GetComponent<AudioSource>().Stop();
                        }
                    }

                }
            }

            // Maps the held direction to movement in button mode. Left is checked first, and with
            // neither held both move flags clear; in accelerometer mode this block leaves the move
            // flags as they are.
            if (!isAccelerometerMode && SystemInfo.supportsAccelerometer)
            {
                if (isLeftPressed == true && isMoveToLeft == false)
                {
                    isMoveToLeft = true;
                    isMoveToRight = false;
                }
                else if (isRightPressed == true && isMoveToRight == false)
                {
                    isMoveToRight = true;
                    isMoveToLeft = false;
                }
                else if (isRightPressed == false && isLeftPressed == false)
                {
                    isMoveToLeft = false;
                    isMoveToRight = false;
                }

            }
            //rotate at some extra degree while braking
            if (MyCarController.isBrakePressed == true)
            {
                // The pitch scales with speed. With current_speed 10 and fourth_gear_speed_limit
                // 15, the top part leans toward 8 degrees and keeps its yaw.
                Quaternion brakeTilt = Quaternion.Euler(12 * MyCarController.current_speed / fourth_gear_speed_limit, upperPartOfMyCar.transform.localEulerAngles.y, 0);
                upperPartOfMyCar.transform.localRotation = Quaternion.Slerp(upperPartOfMyCar.transform.localRotation, brakeTilt,
                                                                                        Time.deltaTime * rotation_speed);
            }

     
            // Grows while a direction is held and drops to 0 as soon as neither is pressed.
            if (isLeftPressed == true || isRightPressed == true)
            {  
                touchTimeDuration += Time.deltaTime;
            }
            else
            {  
                touchTimeDuration = 0;
            }

            // While the car rests against the edge, this keeps straightening the body and holds
            // the top part at a small pitch that scales with speed.
            if (isRoadEndsHere)
            {
                if (PlayerPrefs.GetInt("SoundCount") == 0)
                {
                    sideHitSoundObj.GetComponent<AudioSource>().Stop();
                }

                target = Quaternion.identity;
                transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * rotation_speed);
                target2 = Quaternion.Euler(3 * MyCarController.current_speed / third_gear_speed_limit, upperPartOfMyCar.transform.localEulerAngles.y, 0);
                upperPartOfMyCar.transform.localRotation = Quaternion.Slerp(upperPartOfMyCar.transform.localRotation, target2,
                                                                                        Time.deltaTime * rotation_speed);
            }

        }
     }

    /// <summary>
    /// Called from FixedUpdate while isMoveToLeft is set, so Time.deltaTime here is the fixed step.
    /// It replaces the Rigidbody velocity with a leftward one, zeroing y and z, and leans the car
    /// until x reaches screenBoundary2.xMin. At the edge it plays the side-hit sound once and
    /// straightens the car.
    /// </summary>
    void MoveToLeft()
    {
        float leftMoveSpeed = 260;
        if (MyCarController.current_speed > mycarControllerScript.third_gear_speed_limit)
        {
            leftMoveSpeed = 220;
        }

        Vector3 move = new Vector3(-leftMoveSpeed * Time.deltaTime, 0, 0);

        // Lerp clamps touchTimeDuration to 0..1, so the factor ramps from current_speed to twice
        // that over the first second held. Example with a 0.02 s step: 260 × 0.02 = 5.2, and at
        // speed 4 after 0.5 s held the factor is 6, giving an x velocity of −31.2.
        myCarRigidBody.velocity = move * Mathf.Lerp(MyCarController.current_speed, MyCarController.current_speed * 2f, touchTimeDuration);

        if (transform.position.x > screenBoundary2.xMin)
        {
            isRoadEndsHere = false;    
            if (MyCarController.current_speed < third_gear_speed_limit)
            {
                // Yaw is written as 360 minus an angle, which turns the car left. Example: with
                // third_gear_speed_limit 9 and speed 6, 8 × 6 / 6 = 8, so the yaw target is 352.
                target = Quaternion.Euler(0, (360 - 8 * MyCarController.current_speed / (third_gear_speed_limit - 3)), 0);
            }
            else
            {
                target = Quaternion.Euler(transform.eulerAngles.x, (360 - 11 * MyCarController.current_speed / fourth_gear_speed_limit), transform.eulerAngles.z);
            }
            
            transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * rotation_speed);
            if (MyCarController.current_speed < third_gear_speed_limit)
            {
                // Below third gear the top part rolls to 355, i.e. 5 degrees; above it the roll is
                // 6 × speed / fourth limit degrees.
                target2 = Quaternion.Euler(upperPartOfMyCar.transform.localEulerAngles.x,
                                        upperPartOfMyCar.transform.localEulerAngles.y, 355);
            }
            else
            {
                target2 = Quaternion.Euler(upperPartOfMyCar.transform.localEulerAngles.x,
                                        upperPartOfMyCar.transform.localEulerAngles.y, (360 - 12 * MyCarController.current_speed / fourth_gear_speed_limit * 0.5f));
            }
            upperPartOfMyCar.transform.localRotation = Quaternion.Slerp(upperPartOfMyCar.transform.localRotation, target2,
                                                                                        Time.deltaTime * rotation_speed);
        }
        else
        {
            // Only the first frame at the edge plays the sound, resets ShakeCamera.isEndShaking
            // and raises isRoadEndsHere; on later frames Update does the straightening.
            if (!isRoadEndsHere)
            {
                if (PlayerPrefs.GetInt("SoundCount") == 1)
                {
                    if (!sideHitSoundObj.GetComponent<AudioSource>().isPlaying)
                        sideHitSoundObj.GetComponent<AudioSource>().Play();
                }
                else if (PlayerPrefs.GetInt("SoundCount") == 0)
                {
                    sideHitSoundObj.GetComponent<AudioSource>().Stop();
                }                      

                ShakeCamera.isEndShaking = false; isRoadEndsHere = true;
                target = Quaternion.identity;
                transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * rotation_speed);
                target2 = Quaternion.Euler(3 * MyCarController.current_speed / third_gear_speed_limit, upperPartOfMyCar.transform.localEulerAngles.y, 0);
                upperPartOfMyCar.transform.localRotation = Quaternion.Slerp(upperPartOfMyCar.transform.localRotation, target2, Time.deltaTime * rotation_speed);

            }
        }
    }

    /// <summary>
    /// Mirror of MoveToLeft toward screenBoundary2.xMax, with base speeds 265 and 230. Unlike
    /// MoveToLeft, the body turns at half the lean rate, and above third gear its x and z angles go
    /// to 0 instead of being kept.
    /// </summary>
    void MoveToRight()
    {
        float rightMoveSpeed = 265;

        if (MyCarController.current_speed > third_gear_speed_limit)
        {
            rightMoveSpeed = 230;
        }

        Vector3 move = new Vector3(rightMoveSpeed * Time.deltaTime, 0, 0);
        myCarRigidBody.velocity = move * Mathf.Lerp(MyCarController.current_speed, MyCarController.current_speed * 2f, touchTimeDuration);

        if (transform.position.x < screenBoundary2.xMax)
        {
            isRoadEndsHere = false;
            if (MyCarController.current_speed < third_gear_speed_limit)
            {
                target = Quaternion.Euler(0, 8 * MyCarController.current_speed / (third_gear_speed_limit - 3), 0);
            }
            else
            {
                target = Quaternion.Euler(0, 11 * MyCarController.current_speed / GetComponent<MyCarController>().fourth_gear_speed_limit, 0);
            }
            transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * (rotation_speed / 2));
            if (MyCarController.current_speed < third_gear_speed_limit)
            {
                target2 = Quaternion.Euler(upperPartOfMyCar.transform.localEulerAngles.x, upperPartOfMyCar.transform.localEulerAngles.y, 5);
            }
            else
            {
                // A positive roll of 6 × speed / fourth limit degrees, the mirror of MoveToLeft's
                // 360 minus the same value.
                target2 = Quaternion.Euler(upperPartOfMyCar.transform.localEulerAngles.x, upperPartOfMyCar.transform.localEulerAngles.y, 12 * MyCarController.current_speed / GetComponent<MyCarController>().fourth_gear_speed_limit*0.5f);
            }
            upperPartOfMyCar.transform.localRotation = Quaternion.Slerp(upperPartOfMyCar.transform.localRotation, target2,
                                                                                        Time.deltaTime * rotation_speed);
        }
        else

        {
            if (!isRoadEndsHere)
            {
                if (PlayerPrefs.GetInt("SoundCount") == 1)
                {
                    if (!sideHitSoundObj.GetComponent<AudioSource>().isPlaying)
                        sideHitSoundObj.GetComponent<AudioSource>().Play();
                }
                else if (PlayerPrefs.GetInt("SoundCount") == 0)
                {
                    sideHitSoundObj.GetComponent<AudioSource>().Stop();
                }

                ShakeCamera.isEndShaking = false; isRoadEndsHere = true;
                target = Quaternion.identity;
                transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * rotation_speed);
                target2 = Quaternion.Euler(3 * MyCarController.current_speed / third_gear_speed_limit, upperPartOfMyCar.transform.localEulerAngles.y, 0);
                upperPartOfMyCar.transform.localRotation = Quaternion.Slerp(upperPartOfMyCar.transform.localRotation, target2,
                                                                                        Time.deltaTime * rotation_speed);
            }
        }
    }

    private void FixedUpdate()
    {

        // A failed time-trial level stops the car's motion at once.
        if ((GameController.isLevelFailed && GameController.isTimeTrial) && (myCarRigidBody.velocity != Vector3.zero))
        {
            myCarRigidBody.velocity = Vector3.zero;
        }

        // Coasting: timeSinceUpped gains half a fixed step per call and serves as the Lerp
        // fraction, so the slowdown speeds up. With a 0.02 s step it goes 0.01, 0.02, 0.03 and so
        // on; after 100 steps it reaches 1 and the velocity is zero.
        if (touchTimeDuration == 0 && myCarRigidBody.velocity != Vector3.zero)
        {
            timeSinceUpped += Time.fixedDeltaTime / 2;
            myCarRigidBody.velocity = new Vector3(Mathf.Lerp(myCarRigidBody.velocity.x, 0, timeSinceUpped),
                                                    Mathf.Lerp(myCarRigidBody.velocity.y, 0, timeSinceUpped),
                                                    Mathf.Lerp(myCarRigidBody.velocity.z, 0, timeSinceUpped));
        }


        // Movement runs after coasting, so any move call replaces the coasted velocity in the same
        // step.
        if (!GameController.isPaused)
        {
            //left n right button press or accelerometer tilt
            if (isMoveToLeft)
            {
                MoveToLeft();

            }

            if (isMoveToRight)
            {
                MoveToRight();
            }
        }
    }
}
