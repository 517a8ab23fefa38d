/*
 * Drives the player car's forward speed through four gears and shares it, along with brake,
 * collision and close-pass state, through static fields. time_duration_of_running is the gear
 * clock: while the car drives freely it counts up, and its window (below 2, 2–6, 6–12, 12–20
 * seconds) picks which gear limit current_speed eases toward. Braking, a side collision or
 * destruction slow the car and set the clock to the window matching the new speed, so acceleration
 * resumes from that gear. Update also spins the wheels, lights the brake lamps, tilts the top part
 * on gear changes, checks for the wrong side and looks for close passes. ScreenBoundary2 holds the
 * x range that MultiTouches clamps the car into.
 */
using UnityEngine;
[System.Serializable]
public class ScreenBoundary2
{
    public float xMin;
    public float xMax;
}

public class MyCarController : MonoBehaviour
{
    public static bool isBrakePressed=false;
    public static bool isCarCollidedBySides=false;
    public static bool isDestroyPlayerCar=false;
    /// <summary>
    /// The band checks in Update assume these limits rise from first to fourth.
    /// </summary>
    public float  first_gear_speed_limit, second_gear_speed_limit, third_gear_speed_limit, fourth_gear_speed_limit;
    /// <summary>
    /// Static copies set in Start so other classes can read the instance limits.
    /// </summary>
    public static float second_gear_speed_limit2;
    public static Vector3 currentCarPosition;//to check further in auto controlled vehicles if it has to make close pass

    /// <summary>
    /// Counts up by frame time only while the car drives freely, and stops adding once past 20, so
    /// it settles just above 20.
    /// </summary>
    public float time_duration_of_running;
    public static float collided_vehicle_speed;

    /// <summary>
    /// Shared forward speed in game units, kept between 0.8 and 15 by Update and read by
    /// MultiTouches for steering and leaning.
    /// </summary>
    public static float current_speed;
    /// <summary>
    /// SmoothDamp velocity state: zVelocity for acceleration, zVelocity2 for brake and collision
    /// slowdowns, zVelocity3 for destruction, zVelocityForTime for the clock.
    /// </summary>
    private float zVelocity, zVelocity2;
    private float zVelocity3, zVelocityForTime;

    private Rigidbody rigidBody;
    public static float fourth_gear_speed_limit2;

    public static float speed_kmph= 0;
    void Start()
    {
        // Static fields keep their values across scene loads, so each new car resets the shared
        // flags and speed here.
        isBrakePressed = false;
        isDestroyPlayerCar = false;
        isCarCollidedBySides = false;
        isInstantiateCrossing = true;
        isGearUpNow = false;
        areYouOnWrongSide = false;
        isClosePassing=false;
        isInstantiateCrossing = true;
        speed_kmph = 0;
        current_speed = 0;
        collided_vehicle_speed = 0;
        rigidBody = GetComponent<Rigidbody>();

        foreach (Transform child in transform)
        {
            if (child.transform.tag == "Wheel")
            {
                child.transform.localEulerAngles = Vector3.zero;
            }

            if (child.transform.tag == "MyCarTop")
            {
                upperPartOfMyCar = child.gameObject;
            }
        }
        second_gear_speed_limit2 = second_gear_speed_limit;
        fourth_gear_speed_limit2 = fourth_gear_speed_limit;
        audioSrc = GetComponent<AudioSource>();
        sideHitSoundObj = GameObject.Find("GameObject");
        plane=GameObject.Find("Plane");
        plane2=GameObject.Find("Plane2");
        // The ray directions are fixed here from the car's right axis at start; ClosePasses only
        // moves their origins to Plane and Plane2.
        leftRay = new Ray(plane.transform.position, -transform.right);
        rightRay = new Ray(plane2.transform.position, transform.right);
        forwardRay = new Ray(transform.position, transform.TransformDirection(Vector3.forward));
        hit= new RaycastHit();
    }
    void Awake() { 
        
        // Caps the frame rate at 35 fps, which also sets how fast the wheels spin, since
        // RotateWheels turns them by a fixed angle per frame.
        Application.targetFrameRate = 35;
     }

    void Update () {

        if (!GameController.isPaused)
        {
            audioSrc.volume = 1;
            // The lower bound keeps the car always moving forward, and 15 is the top speed.
            current_speed = Mathf.Clamp(current_speed, 0.8f, 15f);

            //pass amount of speed in current_speed in unit perfect or whatever into kmph.
            float tempspeed_kmph = CalculateKMPH(current_speed);
            // speed_kmph keeps its last value when the result is not positive.
            if (tempspeed_kmph > 0)
            {
                speed_kmph = tempspeed_kmph;

            }
            currentCarPosition = transform.position;

            //for destroying player car
            if (isDestroyPlayerCar)
            {
                // A destroyed car is frozen in physics and is instead pushed back along z each
                // frame by collided_vehicle_speed, directly through its transform.
                rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
                transform.position -= new Vector3(0, 0, collided_vehicle_speed);
                isBrakePressed = false;
            }
            else
            {
                // Clears only the x position freeze so sideways movement works again; the other
                // freeze bits set above stay.
                rigidBody.constraints &= ~RigidbodyConstraints.FreezePositionX;
            }

            if (rigidBody.IsSleeping()) { if (!isCarCollidedBySides) { GetComponent<Rigidbody>().WakeUp(); } }


            //main code with and without brake or with and without collision!
            if (!isDestroyPlayerCar)
            {
                if (isBrakePressed || isCarCollidedBySides)
                {

                    // Drops the displayed km/h to 30 percent; CalculateKMPH then eases multiplier
                    // back toward 1.
                    multiplier = 0.3f;
                    if (isBrakePressed && !isCarCollidedBySides)
                    {
                        // Braking eases speed toward 1.3 over about 0.7 s. A side hit drops it
                        // toward 0.8 in about 0.1 s, and the side hit wins when both apply because
                        // it runs second.
                        current_speed = Mathf.SmoothDamp(current_speed, 1.3f,
                                        ref zVelocity2, 0.7f);
                        time_duration_of_running = Mathf.SmoothDamp(time_duration_of_running, 1f,
                                        ref zVelocityForTime, 1.5f);

                    }
                    if (isCarCollidedBySides)
                    {
                        current_speed = Mathf.SmoothDamp(current_speed, 0.8f,
                                                         ref zVelocity2, 0.1f);
                        time_duration_of_running = Mathf.SmoothDamp(time_duration_of_running, 1.5f,
                                        ref zVelocityForTime, 0.1f);
                    }

                    // Sets the clock to the window for the current speed so free driving resumes
                    // in that gear. Example: with limits 3, 6, 9, 12, speed 5 gives 2.01, and
                    // after release the 2–6 window eases toward second_gear_speed_limit. The gear
                    // flag is set too, so resuming does not start a gear-up tilt. At or above the
                    // fourth limit no band matches, and the smoothed clock value stays.
                    if (current_speed <= first_gear_speed_limit)
                    {
                        time_duration_of_running = 1f;

                        isGearUp1 = true;
                        isGearUp2 = false;
                        isGearUp3 = false;
                        isGearUp4 = false;
                    }
                    else if (current_speed < second_gear_speed_limit)
                    {
                        time_duration_of_running = 2.01f;

                        isGearUp1 = false;
                        isGearUp2 = true;
                        isGearUp3 = false;
                        isGearUp4 = false;
                    }
                    else if (current_speed < third_gear_speed_limit)
                    {
                        // 2.01, 6.01 and 12.01 sit just past the 2, 6 and 12 boundaries, avoiding the
                        // exact values where no band below matches.
                        time_duration_of_running = 6.01f;


                        isGearUp1 = false;
                        isGearUp2 = false;
                        isGearUp3 = true;
                        isGearUp4 = false;
                    }
                    else if (current_speed < fourth_gear_speed_limit)
                    {
                        time_duration_of_running = 12.01f;


                        isGearUp1 = false;
                        isGearUp2 = false;
                        isGearUp3 = false;
                        isGearUp4 = true;
                    }
                }
            }
            if (isDestroyPlayerCar)
            {
                current_speed = Mathf.SmoothDamp(current_speed, 1.5f,
                                               ref zVelocity3, 1.5f);


                time_duration_of_running = Mathf.SmoothDamp(time_duration_of_running, 1f,
                                                 ref zVelocityForTime, 1f);
                multiplier = 0.3f;
                // For a destroyed car the second band maps to 1.01 and the fourth to 11.01, which
                // fall inside the first- and third-gear windows.
                if (current_speed <= first_gear_speed_limit)
                {
                    time_duration_of_running = 1f;

                }
                else if (current_speed < second_gear_speed_limit)
                {
               
                    time_duration_of_running = 1.01f;
                }
                else if (current_speed < third_gear_speed_limit)
                {
                    time_duration_of_running = 6.01f;

                }
                else if (current_speed < fourth_gear_speed_limit)
                {
                    time_duration_of_running = 11.01f;
                }
            }

            /// time_duration_of_running is main switch to control four switches of cergearup

            if (!isBrakePressed && !isCarCollidedBySides && !isDestroyPlayerCar)
            {


                // The check comes before the add, so the clock stops just above 20.
                if (time_duration_of_running <= 20)
                {
                    time_duration_of_running += Time.deltaTime;
                }

                // The boundaries 2, 6 and 12 belong to neither neighbouring window, and past 20 no
                // window applies, so on those frames speed is not pushed toward any limit.
                if (time_duration_of_running < 2)
                {
                    // The gear flag and isGearUpNow are raised only on entering a new gear while
                    // no gear change is still running, which starts one GearUp tilt per change.
                    if (!isGearUp1 && !isGearUpNow)
                    {
                        isGearUp1 = true;
                        isGearUp2 = false;
                        isGearUp3 = false;
                        isGearUp4 = false;
                        isGearUpNow = true;

                    }

                    // Each higher gear uses a longer smoothing time (1, 2.5, 3.7 and 5 s), so
                    // acceleration slows as the gears rise.
                    current_speed = Mathf.SmoothDamp(current_speed, first_gear_speed_limit,
                                                     ref zVelocity, 1.0f);
                }
                else if (time_duration_of_running > 2 && time_duration_of_running < 6)
                {
                    if (!isGearUp2 && !isGearUpNow)
                    {
                        isGearUp2 = true;
                        isGearUp1 = false;
                        isGearUp3 = false;
                        isGearUp4 = false;
                        isGearUpNow = true;
                    }
                    current_speed = Mathf.SmoothDamp(current_speed, second_gear_speed_limit,
                                                     ref zVelocity, 2.5f);
                }
                else if (time_duration_of_running > 6 && time_duration_of_running < 12)
                {
                    if (!isGearUp3 && !isGearUpNow)
                    {
                        isGearUp3 = true;
                        isGearUp1 = false;
                        isGearUp2 = false;
                        isGearUp4 = false;
                        isGearUpNow = true;
                    }
                    current_speed = Mathf.SmoothDamp(current_speed, third_gear_speed_limit,
                                                     ref zVelocity, 3.7f);
                }
                else if (time_duration_of_running > 12 && time_duration_of_running < 20)
                {
                    if (!isGearUp4 && !isGearUpNow)
                    {
                        isGearUp4 = true;
                        isGearUp1 = false;
                        isGearUp2 = false;
                        isGearUp3 = false;
                        isGearUpNow = true;

                    }
                    current_speed = Mathf.SmoothDamp(current_speed, fourth_gear_speed_limit,
                                                     ref zVelocity, 5.0f);
                }
            }

            RotateWheels();
            Indicator();
            // GearUp runs every frame while isGearUpNow is set, until its 0.3 s wait clears it.
            if (isGearUpNow)
            {
                if (isGearUp1 || isGearUp2 || isGearUp3 || isGearUp4)
                {
                    GearUp();
                }
            }

            //if we want to deal with wrong side going
            if (GameController.isTwoWayMode)
            {
                areYouOnWrongSide = YouAreOnWrongSide(GameController.isTwoWayMode, GameController.isDriveInLeft);
            }
        }

        // This call runs even while paused, because it sits outside the isPaused check.
        ClosePasses();
    }

    private bool isGearUp1, isGearUp2, isGearUp3, isGearUp4;
    public static bool isGearUpNow;

    public static bool areYouOnWrongSide;
    public static bool isClosePassing;

    private GameObject upperPartOfMyCar, sideHitSoundObj;
    private AudioSource audioSrc;
    public GameObject plane, plane2;
    Ray forwardRay;
    private Quaternion gearUpTilt;
    /// <summary>
    /// Leans the top part toward −3 degrees pitch at 5 × frame time per frame, keeping its yaw.
    /// After 0.3 s of accumulated calls, WaitForSeconds2 returns true and isGearUpNow clears, which
    /// lets MultiTouches straighten the top part again.
    /// </summary>
    private void GearUp()
    {

        gearUpTilt = Quaternion.Euler(-3, upperPartOfMyCar.transform.localEulerAngles.y, 0);
        upperPartOfMyCar.transform.localRotation = Quaternion.Slerp(upperPartOfMyCar.transform.localRotation, gearUpTilt,
                                                                    Time.deltaTime * 5f);
        if (WaitForSeconds2(0.3f))
        {
            isGearUpNow = false;
        }
    }
    void OnCollisionEnter(Collision collisionInfo)
    {
        // A side collision counts only at or below second-gear speed, against a Vehicle that has
        // not already hit or destroyed the player, and only when no other collision state is
        // active. The other object must carry VehicleController.
        if (collisionInfo.gameObject.tag == "Vehicle" && current_speed <=second_gear_speed_limit &&
            !collisionInfo.gameObject.GetComponent<VehicleController>().isThisVehicleDestroyPlayerCar &&
            !collisionInfo.gameObject.GetComponent<VehicleController>().isCollidedWithMyCar && !isDestroyPlayerCar&&!isCarCollidedBySides)
        {

            isCarCollidedBySides = true;
            if (PlayerPrefs.GetInt("SoundCount") == 1)
            {

                // SoundCount 1 plays the hit sound and 0 pauses it.
                sideHitSoundObj.GetComponent<AudioSource>().Play();
            }
            else if (PlayerPrefs.GetInt("SoundCount") == 0)
            {
                sideHitSoundObj.GetComponent<AudioSource>().Pause();
            }


        }
        else if (collisionInfo.gameObject.tag == "Vehicle" && current_speed <= second_gear_speed_limit)
        {
        }
    }

    private void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Vehicle" && !isDestroyPlayerCar)
        {
            if (isCarCollidedBySides)
            {
            }
        }
    }

    /// <summary>
    /// Spins each Wheel child about its local x by 7 degrees per speed unit every frame, so the
    /// spin rate depends on frame rate; at speed 10 that is 70 degrees per frame.
    /// </summary>
    private void RotateWheels()
    {
        foreach (Transform child in transform)
        {
            if (child.transform.tag == "Wheel")
            {
                child.transform.Rotate(current_speed * 7f, 0, 0);
            }
        }
    }

    float brakeLightTime = 0.0f;

    //brake or backwards lights
    private void Indicator()
    {
        //if i press brake we see back light coming 
        if (brakeLightTime <= 1.0f && isBrakePressed)
        {
            // brakeLightTime advances at twice frame time, so after about 0.5 s of braking it
            // passes 1. From then on the lamps are no longer updated and keep alpha 0.2.
            brakeLightTime += Time.deltaTime * 2;
            foreach (Transform child in transform)
            {
                if (child.transform.tag == "Indicator")
                {
                    // Renderer.material gives this renderer its own material instance, so changing
                    // the tint affects only this lamp; the shader must expose _TintColor.
                    Color expectedColor = child.GetComponent<Renderer>().material.GetColor("_TintColor");

                    // Lerp with t = 1 returns the end value, so alpha is 0.2.
                    expectedColor.a = Mathf.Lerp(0f, 0.2f, 1f);
                    child.GetComponent<Renderer>().material.SetColor("_TintColor", expectedColor);
                }
            }
        }
        else
        {
            // On release the lights go to alpha 0 and brakeLightTime resets so the next press
            // lights them again.
            if (!isBrakePressed)
            {
                brakeLightTime = 0;

                foreach (Transform child in transform)
                {
                    if (child.transform.tag == "Indicator")
                    {
                        Color expectedColor = child.GetComponent<Renderer>().material.GetColor("_TintColor");

                        expectedColor.a = Mathf.Lerp(0f, 0f,
                                                     brakeLightTime);
                        child.GetComponent<Renderer>().material.SetColor("_TintColor", expectedColor);
                    }
                }
            }
        }
    }
    float multiplier;
    /// <summary>
    /// Converts game speed to km/h as speed × 23 × multiplier. Each frame multiplier closes part of
    /// its gap to 1 (frame time / 2), so after a cut to 0.3 it climbs back. At multiplier 1, speed
    /// 5 reads 115 km/h, and 100 km/h needs about 4.35.
    /// </summary>
    private float CalculateKMPH(float curr_speed)
    {
        multiplier = Mathf.Lerp(multiplier, 1f, Time.deltaTime / 2);
        return curr_speed * 23f * multiplier;
    }
    private float t2;
    /// <summary>
    /// Frame-time stopwatch kept in t2 across calls. It returns true once the sum reaches the wait
    /// and then restarts from 0, so it measures time only while it is being called.
    /// </summary>
    private bool WaitForSeconds2(float waitingTimeInSeconds)
    {
        t2 += Time.deltaTime;

        if (t2 >= waitingTimeInSeconds)
        {
            t2 = 0.0f;
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// With left-hand driving the car is on the wrong side when x is above 2; with right-hand
    /// driving, when x is below −2. An x between −2 and 2 is never the wrong side, and outside
    /// two-way mode the result is false.
    /// </summary>
    private bool YouAreOnWrongSide(bool isTwoWayMode, bool isDriveInLeft)
    {
        if (isTwoWayMode)
        {

            if (isDriveInLeft)
            {
                if (transform.position.x > 2)
                {
                    return true;
                }
                else{
                    return false;
                }


            }
            if (!isDriveInLeft)
            {
                if (transform.position.x < -2)
                {
                    return true;
                }
                else{
                    return false;
                }


            }
        }

        return false;

    }
    public static bool isInstantiateCrossing = true;

    RaycastHit hit;
    Ray leftRay, rightRay;

    /// <summary>
    /// At 100 km/h and above, casts 5 units sideways from Plane and Plane2. The first Vehicle hit
    /// that still has willCheckForClosePassing is marked so it scores only once; this sets
    /// isClosePassing and shows the close-pass label at its start position. The right side is
    /// tested only when the left finds nothing that counts, and hit vehicles need
    /// AutoControlVehicleInTraffic.
    /// </summary>
    void ClosePasses()

    {
        if (speed_kmph >= 100f)
        {
            leftRay.origin = plane.transform.position;
            rightRay.origin = plane2.transform.position;

            if (Physics.Raycast(leftRay, out hit, 5 )&& hit.collider.gameObject.tag == "Vehicle" &&
                hit.collider.gameObject.GetComponent<AutoControlVehicleInTraffic>().willCheckForClosePassing)
            {
                hit.collider.gameObject.GetComponent<AutoControlVehicleInTraffic>().willCheckForClosePassing = false;
                isClosePassing = true;
                ScoreAndDist.closePassPointsLabel.alpha = 1;
                ScoreAndDist.closePassPointsLabel.transform.localPosition = ScoreAndDist.closePassPointsLabelStartPosition;
            }
            else if (Physics.Raycast(rightRay, out hit, 5 ) && hit.collider.gameObject.tag == "Vehicle"
                && hit.collider.gameObject.GetComponent<AutoControlVehicleInTraffic>().willCheckForClosePassing)
            {
                hit.collider.gameObject.GetComponent<AutoControlVehicleInTraffic>().willCheckForClosePassing = false;
                isClosePassing = true;
                ScoreAndDist.closePassPointsLabel.alpha = 1;
                ScoreAndDist.closePassPointsLabel.transform.localPosition = ScoreAndDist.closePassPointsLabelStartPosition;
            }
        }
    }
}
