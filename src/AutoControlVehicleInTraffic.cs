/*
 * Drives one AI traffic vehicle. Each unpaused frame it casts rays forward, back and to the sides
 * to slow behind leaders, stop for crossing vehicles and decide when to slide sideways into
 * another lane, then reparents itself to whichever lane its x position falls in. Start must run
 * first: it measures the collider, classifies the heading, creates child marker objects for the
 * ray origins and builds every ray once through CreateRay, after which Update only refreshes
 * origins from those markers. Vehicles coordinate by reading and writing each other's public flags
 * and VehicleController speeds, and by setting static spawn flags on the lane controllers from
 * trigger callbacks.
 */
using UnityEngine;

/// <summary>
/// One instance per traffic vehicle. Start reads several things directly: a VehicleController and
/// Collider on the same object, a parent lane object, children named Plane and Plane2, scene
/// objects named Lane1 to Lane4 and the four lane boundary references. Crossing vehicles also need
/// a CrossingVehicleController, which other vehicles fetch and write to.
/// </summary>
public class AutoControlVehicleInTraffic : MonoBehaviour
{
    /// <summary>
    /// Built in Start as a mask with only bit 12 set. It limits the three front rays to that layer,
    /// while the side and back rays are cast with no mask.
    /// </summary>
    private int layerMask;
    int layer = 12;

    /// <summary>
    /// Velocity state shared by every Mathf.SmoothDamp speed call in this class, so the front, side
    /// and give-way adjustments all feed one damping state.
    /// </summary>
    float zref;
    /// <summary>
    /// Lane object cached in Start and refreshed only after a detected lane switch. Update compares
    /// it with the live transform parent to notice that ChangeLane has moved the vehicle into
    /// another lane.
    /// </summary>
    GameObject parentObject;

    /// <summary>
    /// Unit directions for the diagonal and side rays, fixed in CreateRay from the rotation at
    /// Start.
    /// </summary>
    Vector3 dirLeftFront, dirLeftBack, dirLeft, dirRightBack, dirRightFront, dirRight;

    private float vehicle_speed;
    /// <summary>
    /// Speed read from VehicleController in Start. Any later speed that differs from it, such as
    /// after slowing behind a leader, lets Update start an overtaking lane change, and a finished
    /// lane change restores it.
    /// </summary>
    private float original_speed;

    /// <summary>
    /// A lane change in progress toward lower x (left) or higher x (right). Update moves the
    /// vehicle sideways while one is set and canTurn holds, and vehicles behind read these to block
    /// their own turns.
    /// </summary>
    public bool isTurnToLeft, isTurnToRight;
    /// <summary>
    /// canTurn gates all sideways movement. This class only ever clears it, when the vehicle ahead
    /// is itself changing lanes or after a lane switch completes.
    /// </summary>
    public bool canTurn, isAbleToChangeLane;
    /// <summary>
    /// Supply the x ranges that ChangeLane tests, with both ends exclusive, to pick the lane to
    /// parent under.
    /// </summary>
    public Lane1Boundary lane1Boundary;
    public Lane2Boundary lane2Boundary;
    public Lane3Boundary lane3Boundary;
    public Lane4Boundary lane4Boundary;
    /// <summary>
    /// True while inside a VehiclesGenerationPoint trigger, and it cancels any lane change in
    /// Update.
    /// </summary>
    public bool isAtGenerationPoint;
    /// <summary>
    /// Heading flags set in Start. isRotated is set for a yaw of 170 to 190 degrees, isStraight for
    /// a local rotation quaternion y component of zero or less. The straight check runs second, so
    /// it wins where both match. CreateRay builds side rays only for one of these two cases.
    /// </summary>
    public bool isStraight;
    public bool isRotated;
    /// <summary>
    /// Set in Start for a yaw between 85 and 95 degrees (left) or between 265 and 275 degrees
    /// (right). Other instances read these through GetComponent to decide when to stop a crossing
    /// vehicle. A crossing vehicle skips all right-side checks.
    /// </summary>
    bool isOnLeftCrossingRoad, isOnRightCrossingRoad;
    public bool willCheckForClosePassing;

    Ray rayLeftFront, rayLeftBack, rayLeft, rayLeft1, rayRightFront, rayRightBack, rayRight, rayRight1;

    Light backLeftIndicator, backRightIndicator, frontLeftIndicator;

    /// <summary>
    /// Ray lengths taken in Start from the world-space collider bounds: side rays reach width plus
    /// 4, diagonals length plus 2, and the back ray three lengths. A collider 2 wide and 4 long
    /// gives 6, 6 and 12.
    /// </summary>
    float dist_horizontal, dist_diagonal, distBack;

    Collider boxCollider;
    VehicleController vehicleControllerScript;

    GameObject leftIndicator, rightIndicator;

    RaycastHit hit, hit1, hit2;
    GameObject rayPos, ray2Pos, ray3Pos; // positions where front rays will start
    GameObject rayBackPos; // positions where back rays will start
    GameObject rayLeftFrontPos, rayLeftBackPos, rayLeftPos, rayLeft1Pos;
    GameObject rayRightFrontPos, rayRightBackPos, rayRightPos, rayRight1Pos;
    Ray ray, ray2, ray3, rayBack;
    /// <summary>
    /// Wheel children collected in Start, filled from index 0.
    /// </summary>
    Transform []wheelTransforms;
    /// <summary>
    /// Set by SlowsAdjacentVehicle when a side neighbour has an identical speed. A neighbour's call
    /// to the same method can clear it again.
    /// </summary>
    public bool isChangeSpeed;

    /// <summary>
    /// Velocity state for the SmoothDampAngle call that straightens the heading.
    /// </summary>
    float refVelocity;
    /// <summary>
    /// totalTime accumulates frame time for WaitForSeconds.
    /// </summary>
    float t, totalTime;

    GameObject lane1, lane2, lane3, lane4;
	/// <summary>
	/// Length of the three front rays, set in CreateRay. It is the collider z extent plus 4
	/// normally, so 8 for a 4-long collider, or the x extent alone for crossing vehicles.
	/// </summary>
	float dist;

    void Start ()
    {
        // Layer 12 becomes mask 4096.
        layerMask = 1 << layer;
        willCheckForClosePassing = true;
        // From here on the transform parent is treated as the vehicle's current lane.
        parentObject = transform.parent.gameObject;
        original_speed = GetComponent<VehicleController>().vehicle_speed;
        isAtGenerationPoint = false;
        boxCollider = GetComponent<Collider>();
        // Bounds are aligned to the world axes, so for a vehicle turned 90 degrees the x size is
        // its length rather than its width.
        dist_horizontal = boxCollider.bounds.size.x + 4f;
        dist_diagonal = boxCollider.bounds.size.z + 2f;

        vehicleControllerScript = GetComponent<VehicleController>();
        // eulerAngles.y is reported in the 0 to 360 range, so a vehicle facing backward reads
        // about 180.
        if (transform.eulerAngles.y >= 170f)
        {
            if (transform.eulerAngles.y <= 190f)
            { 
                isStraight = false;
                isRotated = true;
            }
        }
        // This reads a quaternion component, not an angle. For zero yaw it is 0, so a
        // forward-facing vehicle is marked straight.
        if (transform.localRotation.y <= 0f)
        {
            isStraight = true;
            isRotated = false;
        }
        // Crossing-road headings are about 270 degrees for the right road and about 90 for the
        // left, each with 5 degrees of slack either way.
        if (transform.eulerAngles.y > 265f)
        {
            if (transform.eulerAngles.y < 275f)
            {
                isOnRightCrossingRoad = true;
            }
        }
        if (transform.eulerAngles.y > 85f)
        {
            if (transform.eulerAngles.y < 95f)
            {
                isOnLeftCrossingRoad = true;
            }
        }
        // Indicators are found by child name and hidden until IndicatorLights blinks them.
        leftIndicator = transform.FindChild("Plane").gameObject;
        rightIndicator = transform.FindChild("Plane2").gameObject;
        leftIndicator.SetActive(false);
        rightIndicator.SetActive(false);

        // GameObject.Find looks these up by name across the scene, and ChangeLane reparents the
        // vehicle under them.
        lane1=GameObject.Find("Lane1");
        lane2=GameObject.Find("Lane2");
        lane3=GameObject.Find("Lane3");
        lane4=GameObject.Find("Lane4");
        distBack = boxCollider.bounds.size.z * 3f;
        hit = new RaycastHit ();
        hit1 = new RaycastHit ();
        hit2 = new RaycastHit ();
        // Empty markers parented to the vehicle. CreateRay places them at the ray origins, and
        // because they move with the vehicle, Update can refresh each origin from them every frame
        // without recomputing offsets.
        rayPos = new GameObject();
        rayPos.transform.parent = transform;
        ray2Pos=new GameObject();
        ray2Pos.transform.parent = transform;
        ray3Pos=new GameObject();
        ray3Pos.transform.parent = transform;
        rayBackPos = new GameObject();
        rayBackPos.transform.parent = transform;
        rayLeftFrontPos = new GameObject();
        rayLeftFrontPos.transform.parent = transform;
        rayLeftBackPos = new GameObject();
        rayLeftBackPos.transform.parent = transform;
        rayLeftPos = new GameObject();
        rayLeftPos.transform.parent = transform;
        rayLeft1Pos = new GameObject();
        rayLeft1Pos.transform.parent = transform;
        rayRightFrontPos = new GameObject();
        rayRightFrontPos.transform.parent = transform;
        rayRightBackPos = new GameObject();
        rayRightBackPos.transform.parent = transform;
        rayRightPos = new GameObject();
        rayRightPos.transform.parent = transform;
        rayRight1Pos = new GameObject();
        rayRight1Pos.transform.parent = transform;
        // Must run after the markers exist and after the heading flags are set, since it positions
        // the markers and picks ray layouts from those flags.
        CreateRay();

        // This holds at most 20 wheel children. Unused slots stay null, and RotateWheels skips
        // them.
        wheelTransforms = new Transform[20];
        // j counts the wheels found so far and is the next free slot. Only direct children are
        // scanned, so deeper wheels are not found.
        int j = 0;
        foreach (Transform child in transform)  
        {
            if (child.transform.tag == "Wheel")
            {
                wheelTransforms[j] = child.transform;
                j++;
            }
        }    
    }

    void Update ()
    {
        // Everything below, including lane switching, freezes while the game is paused.
        if (!GameController.isPaused)
        {
            // Speed is forced to 0.1 while the controller is disabled, and every speed-based rule
            // below sees that value.
            if (!vehicleControllerScript.enabled)
            {
                vehicleControllerScript.vehicle_speed = 0.1f;
            }
            // Local copy of this frame's speed. Later writes go to the controller, so this copy
            // can trail them within the frame.
            vehicle_speed = vehicleControllerScript.vehicle_speed;
            rayBack.origin = rayBackPos.transform.position; // Ray origin set to transform position
            // Back ray. When the player car is close behind and this vehicle is free to turn, it
            // moves aside: right from Lane1 and left from any other lane. The distance bound
            // equals distBack, the cast length, and the move waits until the player has travelled
            // more than 1 unit.
            if (Physics.Raycast(rayBack, out hit, distBack) && hit.transform.tag == "PlayerCar")
            {
                if (hit.distance < boxCollider.bounds.size.z * 3f && canTurn && !isTurnToLeft && !isTurnToRight && !vehicleControllerScript.isCollidedWithMyCar && ScoreAndDist.total_travelled_dist > 1f)
                {
                    if (parentObject.transform.tag != "Lane1")
                    {
                        isTurnToLeft = true;
                    }
                    if (parentObject.transform.tag == "Lane1")
                    {
                        isTurnToRight = true;
                    }
                }
            }
            // Side ray origins follow their markers, while directions stay as built in Start.
            rayLeftFront.origin = rayLeftFrontPos.transform.position;
            rayLeftBack.origin = rayLeftBackPos.transform.position;
            rayLeft.origin = rayLeftPos.transform.position;
            rayLeft1.origin = rayLeft1Pos.transform.position;
            rayRightFront.origin = rayRightFrontPos.transform.position;
            rayRightBack.origin = rayRightBackPos.transform.position;
            rayRight.origin = rayRightPos.transform.position;
            rayRight1.origin = rayRight1Pos.transform.position;

            // Left checks form a priority chain: front diagonal, back diagonal, then the two
            // straight-left rays. Only the first ray to hit a Vehicle or PlayerCar is handled, and
            // the final branch runs only when all four are clear.
            if (Physics.Raycast(rayLeftFront, out hit1, dist_diagonal) && (hit1.transform.tag == "Vehicle" || hit1.transform.tag == "PlayerCar"))
            {
                if (hit1.transform.tag == "Vehicle")
                {
                    // A crossing vehicle within 2 units at the front-left is told to stop, and
                    // this vehicle also drops to speed 0.
                    if (hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isOnLeftCrossingRoad && hit1.distance<=2f)
                    {
                        hit1.transform.gameObject.GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                        GetComponent<VehicleController>().vehicle_speed = 0;
                    }
                    if (hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isOnRightCrossingRoad && hit1.distance<=2f)
                    {
                        hit1.transform.gameObject.GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                        GetComponent<VehicleController>().vehicle_speed = 0;
                    }
                }
                // While already moving left, a vehicle within 2 units cancels the turn. Either way
                // this speed drops to just under the neighbour's: SmoothDamp starts from the
                // neighbour's speed and targets 0.2 lower, so with a neighbour at 0.5 the result
                // lands slightly below 0.5.
                if (isTurnToLeft && hit1.transform.tag == "Vehicle")
                {
                    if (hit1.distance <= 2f)
                    {
                        isTurnToLeft = false;
                    }
                    gameObject.GetComponent<VehicleController>().vehicle_speed = Mathf.SmoothDamp(hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed, hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed - 0.2f, ref zref, 0.3f);
                }
            } 
            else if (Physics.Raycast(rayLeftBack, out hit1, dist_diagonal) && (hit1.transform.tag == "Vehicle" || hit1.transform.tag == "PlayerCar"))
            {
                // Same response for a vehicle on the back-left diagonal, with the speed change
                // applied before the 2-unit cancel.
                if (isTurnToLeft && hit1.transform.tag == "Vehicle")
                {
                    gameObject.GetComponent<VehicleController>().vehicle_speed = Mathf.SmoothDamp(hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed, hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed - 0.2f, ref zref, 0.3f);
                    if (hit1.distance <= 2f)
                    {
                        isTurnToLeft = false;
                    }
                }
            }  
            else if (Physics.Raycast(rayLeft, out hit1, dist_horizontal) && (hit1.transform.tag == "Vehicle" || hit1.transform.tag == "PlayerCar"))
            {
                // A vehicle beside this one within a sixth of the side ray length cancels the left
                // turn. With dist_horizontal at 6, that means closer than 1 unit.
                if (hit1.transform.tag == "Vehicle")
                {
                    if (hit1.distance < dist_horizontal / 6f)
                    {
                        isTurnToLeft = false;
                    }
                }
            } 
            else if (Physics.Raycast(rayLeft1, out hit1, dist_horizontal) && (hit1.transform.tag == "Vehicle" || hit1.transform.tag == "PlayerCar"))
            {
                if (hit1.transform.tag == "Vehicle")
                {
                    if (hit1.distance < dist_horizontal / 6f)
                    {
                        isTurnToLeft = false;
                    }
                }
            }
            else if (vehicle_speed != original_speed && !isTurnToRight && parentObject.tag != "Lane1" && !GetComponent<VehicleController>().isCollidedWithMyCar)
            {
                isTurnToLeft = true;
            }
            // Second pass over the straight-left rays, while canTurn holds. A vehicle whose parent
            // lane neighbours this one cancels the left turn, which also catches vehicles the
            // chain above never reached because an earlier ray hit first.
            if (Physics.Raycast(rayLeft, out hit1, dist_horizontal) && hit1.transform.tag == "Vehicle")
            {
                if (canTurn)
                {
                    if (CheckingAdjacentLanes(hit1))
                    {
                        isTurnToLeft = false;
                    }
                }
            }
            else if (Physics.Raycast(rayLeft1, out hit1, dist_horizontal) && hit1.transform.tag == "Vehicle")
            {
                if (canTurn)
                {
                    if (CheckingAdjacentLanes(hit1))
                    {
                        isTurnToLeft = false;
                    }
                }
            }


            // Crossing vehicles skip all right-side logic. The right chain mirrors the left one,
            // and Lane4 is the lane that never starts a right move.
            if (!isOnLeftCrossingRoad && !isOnRightCrossingRoad)
            {
                if (Physics.Raycast(rayRightFront, out hit1, dist_diagonal) && (hit1.transform.tag == "Vehicle" || hit1.transform.tag == "PlayerCar"))
                {
                    if (hit1.transform.tag == "Vehicle")
                    {
                        if (hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isOnLeftCrossingRoad && hit1.distance <= 2f)
                        {
                            hit1.transform.gameObject.GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                            GetComponent<VehicleController>().vehicle_speed = 0;
                        }
                        if (hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isOnRightCrossingRoad && hit1.distance <= 2f)
                        {
                            hit1.transform.gameObject.GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                            GetComponent<VehicleController>().vehicle_speed = 0;
                        }
                    }
                    if (isTurnToRight && hit1.transform.tag == "Vehicle")
                    {
                        // Right-diagonal counterpart of the left response: speed drops to just
                        // under the neighbour's, then a neighbour within 2 units cancels the right
                        // turn.
                        gameObject.GetComponent<VehicleController>().vehicle_speed = Mathf.SmoothDamp(hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed, hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed - 0.2f, ref zref, 0.3f);
                        if (hit1.distance <= 2f)
                        {
                            isTurnToRight = false;
                        }
                    }
                }
                else if (Physics.Raycast(rayRightBack, out hit1, dist_diagonal) && (hit1.transform.tag == "Vehicle" || hit1.transform.tag == "PlayerCar"))
                {
                    if (isTurnToRight && hit1.transform.tag == "Vehicle")
                    {
                        GetComponent<VehicleController>().vehicle_speed = Mathf.SmoothDamp(hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed, hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed - 0.2f, ref zref, 0.3f);
                        if (hit1.distance <= 2f)
                        {
                            isTurnToRight = false;
                        }
                    }
                }  
                else if (Physics.Raycast(rayRight, out hit1, dist_horizontal) && (hit1.transform.tag == "Vehicle" || hit1.transform.tag == "PlayerCar"))
                {
                    if (hit1.transform.tag == "Vehicle")
                    {
                        // dist_horizontal / 6 is the same sixth of the side ray length as on the
                        // left.
                        if (hit1.distance < dist_horizontal / 6)
                        {
                            isTurnToRight = false;
                        }
                    }
                } 
                else if (Physics.Raycast(rayRight1, out hit1, dist_horizontal) && (hit1.transform.tag == "Vehicle" || hit1.transform.tag == "PlayerCar"))
                {
                    if (hit1.transform.tag == "Vehicle")
                    {
                        if (hit1.distance < dist_horizontal / 6)
                        {
                            isTurnToRight = false;
                        }
                    }
                }
                else if (vehicle_speed != original_speed && !isTurnToLeft && parentObject.tag != "Lane4" && !vehicleControllerScript.isCollidedWithMyCar)
                {
                    isTurnToRight = true;
                }
                // Second pass on the straight-right rays, matching the left side.
                if (Physics.Raycast(rayRight, out hit1, dist_horizontal) && hit1.transform.tag == "Vehicle")
                {
                    if (canTurn)
                    {
                        if (CheckingAdjacentLanes(hit1))
                        {
                            isTurnToRight = false;
                        }
                    }
                }
                else if (Physics.Raycast(rayRight1, out hit1, dist_horizontal) && hit1.transform.tag == "Vehicle")
                {
                    if (canTurn)
                    {
                        if (CheckingAdjacentLanes(hit1))
                        {
                            isTurnToRight = false;
                        }
                    }
                }
            }
            // for front vehicle detection
            ray.origin = rayPos.transform.position; // Ray origin set to transform position
            ray2.origin = ray2Pos.transform.position;
            ray3.origin = ray3Pos.transform.position;

            // Front check. Three parallel rays, limited to layer 12, are each tried only when the
            // previous one missed, and the first to hit a Vehicle while this vehicle is uncollided
            // is handled.
            if (Physics.Raycast (ray, out hit, dist,layerMask) && hit.transform.tag == "Vehicle" && !vehicleControllerScript.isCollidedWithMyCar)
            {
                // A crossing vehicle with something ahead flags its own CrossingVehicleController
                // to stop.
                if (isOnLeftCrossingRoad)
                {
                    GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                }
                if (isOnRightCrossingRoad)
                {
                    GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                }
                // Speed damps toward 0.2 below the leader's. With a leader at 0.5 it heads toward
                // 0.3, with a smooth time of 0.3 seconds.
                if(vehicle_speed >= 0f)
                {
                    vehicleControllerScript.vehicle_speed = Mathf.SmoothDamp(vehicleControllerScript.vehicle_speed, hit.transform.gameObject.GetComponent<VehicleController>().vehicle_speed - 0.2f, ref zref, 0.3f);
                }
                // Within 3 units of a leader that is itself a crossing vehicle, this vehicle stops
                // outright.
                if (hit.distance < 3f)
                {
                    if (hit.transform.GetComponent<AutoControlVehicleInTraffic>().isOnLeftCrossingRoad
                        || hit.transform.GetComponent<AutoControlVehicleInTraffic>().isOnRightCrossingRoad)
                    {
                        vehicleControllerScript.vehicle_speed = 0f;
                    }
                }
                // Turning is disabled while the vehicle ahead is changing lanes.
                if (hit.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isTurnToLeft || hit.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isTurnToRight)
                {
                    canTurn = false;
                }
            }
            else if (Physics.Raycast (ray2, out hit, dist, layerMask) && hit.transform.tag == "Vehicle" && !vehicleControllerScript.isCollidedWithMyCar)
            {
                if (isOnLeftCrossingRoad)
                {
                    GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                }
                if (isOnRightCrossingRoad)
                {
                    GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                }
                if(vehicle_speed >= 0f)
                {
                    vehicleControllerScript.vehicle_speed = Mathf.SmoothDamp(vehicleControllerScript.vehicle_speed, hit.transform.gameObject.GetComponent<VehicleController>().vehicle_speed - 0.2f, ref zref, 0.3f);
                }
                if (hit.distance < 3f)
                {
                    if (hit.transform.GetComponent<AutoControlVehicleInTraffic>().isOnLeftCrossingRoad 
                        || hit.transform.GetComponent<AutoControlVehicleInTraffic>().isOnRightCrossingRoad)
                    {
                        vehicleControllerScript.vehicle_speed = 0f;
                    }
                }
                if (hit.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isTurnToLeft || hit.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isTurnToRight)
                {
                   canTurn = false;
                }
            }
            else if (Physics.Raycast (ray3, out hit, dist,layerMask) && hit.transform.tag == "Vehicle" && !vehicleControllerScript.isCollidedWithMyCar)
            {
                if (isOnLeftCrossingRoad)
                {
                    GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                }
                if (isOnRightCrossingRoad)
                {
                    GetComponent<CrossingVehicleController>().isStopCrossingVehicle = true;
                }
                if(vehicle_speed >= 0f)
                {
                    vehicleControllerScript.vehicle_speed = Mathf.SmoothDamp(vehicleControllerScript.vehicle_speed, hit.transform.gameObject.GetComponent<VehicleController>().vehicle_speed - 0.2f, ref zref, 0.3f);
                }
                if (hit.distance < 3f)
                {
                    if (hit.transform.GetComponent<AutoControlVehicleInTraffic>().isOnLeftCrossingRoad
                        || hit.transform.GetComponent<AutoControlVehicleInTraffic>().isOnRightCrossingRoad)
                    {
                        vehicleControllerScript.vehicle_speed = 0f;
                    }
                }
                if (hit.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isTurnToLeft || hit.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isTurnToRight)
                {
                    canTurn = false;
                }
            }
            // Lane changes stop once canTurn is cleared or while the vehicle is inside a
            // generation point trigger.
            if (!canTurn || isAtGenerationPoint)
            {
                isTurnToLeft = false;
                isTurnToRight = false;
            }
            // In two-way mode, straight-heading Lane2 vehicles never move right and Lane3 vehicles
            // never move left, so neither moves into the other's lane.
            if (canTurn && parentObject.tag == "Lane2" && GameController.isTwoWayMode && isStraight)
            {
                isTurnToRight = false;
            }
            if (canTurn && parentObject.tag == "Lane3" && GameController.isTwoWayMode && isStraight)
            {
                isTurnToLeft = false;
            }
            // The sideways step is speed times frame time times 10. At speed 0.5 and 60 fps that
            // is about 0.083 units per frame, roughly 5 units per second. Left takes priority if
            // both flags are set.
            if (canTurn && isTurnToLeft)
            {
                transform.position = new Vector3(transform.position.x - vehicle_speed * Time.deltaTime * 10f, transform.position.y, transform.position.z);
            }
            else if (canTurn && isTurnToRight)
            {
                transform.position = new Vector3(transform.position.x + vehicle_speed* Time.deltaTime * 10f, transform.position.y, transform.position.z);
            }
            // ChangeLane in an earlier frame may have reparented the vehicle. A new parent here
            // means the switch is complete, so the turn ends, the start speed returns and further
            // turns are blocked.
            if (!vehicleControllerScript.isCollidedWithMyCar)
            {
                if (isTurnToLeft || isTurnToRight)
                {
                    if (parentObject != gameObject.transform.parent.gameObject)
                    {
                        isTurnToLeft = false;
                        isTurnToRight = false;
                        vehicle_speed = original_speed;
                        vehicleControllerScript.vehicle_speed = vehicle_speed;
                        parentObject = gameObject.transform.parent.gameObject;
                        canTurn = false;
                        isAbleToChangeLane = false;
                        // Static flag, so the lane controller sees it without a reference. It is
                        // set whichever lane the vehicle switched into.
                        Lane1VehiclesController.isInstantiateChangingLaneVehicle = true;
                    }
                }
            }
            // Called every frame, so the indicator toggles at frame rate.
            IndicatorLights();

            // rotate wheels
            if (!GameController.isPaused)
            {
                RotateWheels();
            }

            // dist_diagonal is passed as vertical_dist and dist + 2 as diagonal_dist. For
            // non-crossing vehicles, the front rays therefore reach collider length plus 2 and the
            // diagonals length plus 6.
            ProvideWayToPlayerCar (rayLeftFront, rayRightFront, ray, ray2, hit, dist_diagonal, dist + 2f);

            if (!vehicleControllerScript.isCollidedWithMyCar)
            {
                // Tilting during a turn and straightening afterward are skipped while collided
                // with the player car.
                RotateVehicleWhenChangingLane();
            }
           // Runs last, so the next frame's parent comparison sees any reparenting done here.
           ChangeLane();
        }
    } 


    /// <summary>
    /// While inside a generation point, the vehicle marks itself and blocks spawning on its own
    /// lane by clearing that lane controller's static flag, and OnTriggerExit reverses both. The
    /// lane is chosen by the cached parent's name, not its tag.
    /// </summary>
    void OnTriggerStay (Collider other)
    {
        if (other.gameObject.tag == "VehiclesGenerationPoint")
        {
            isAtGenerationPoint = true;
        }
        if (other.gameObject.tag == "VehiclesGenerationPoint" && parentObject.transform.name == "Lane1")
        {
            Lane1VehiclesController.isInstantiateVehicle = false;
        }
        if (other.gameObject.tag == "VehiclesGenerationPoint" && parentObject.transform.name == "Lane2")
        {
            Lane2VehiclesController.isInstantiateVehicle = false;
        }
        if (other.gameObject.tag == "VehiclesGenerationPoint" && parentObject.transform.name == "Lane3")
        {
            Lane3VehiclesController.isInstantiateVehicle = false;
        }
        if (other.gameObject.tag == "VehiclesGenerationPoint" && parentObject.transform.name == "Lane4")
        {
            Lane4VehiclesController.isInstantiateVehicle = false;
        }
    }

    /// <summary>
    /// Leaving a generation point clears the mark and sets the lane's spawn flag back to true.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "VehiclesGenerationPoint")
        {
            isAtGenerationPoint = false;
        }
        if (other.gameObject.tag == "VehiclesGenerationPoint" && parentObject.transform.name == "Lane1")
        {
            Lane1VehiclesController.isInstantiateVehicle = true;
        }
        if (other.gameObject.tag == "VehiclesGenerationPoint" && parentObject.transform.name == "Lane2")
        {
            Lane2VehiclesController.isInstantiateVehicle = true;
        }
        if (other.gameObject.tag == "VehiclesGenerationPoint" && parentObject.transform.name == "Lane3")
        {
            Lane3VehiclesController.isInstantiateVehicle = true;
        }
        if (other.gameObject.tag == "VehiclesGenerationPoint" && parentObject.transform.name == "Lane4")
        {
            Lane4VehiclesController.isInstantiateVehicle = true;
        }
    }

    /// <summary>
    /// Gives way when both front diagonals see vehicles. If a front ray also sees one, speed damps
    /// toward 0.3 below the speed of the right-front vehicle, because the second cast overwrote
    /// hit. If both front rays are clear, speed damps toward 0.3 above the current speed. Nothing
    /// changes during a lane change. The hit parameter is a copy, so writes to it stay local, while
    /// hit2 is the shared field.
    /// </summary>
    void ProvideWayToPlayerCar(Ray leftFront, Ray rightFront, Ray ray, Ray ray2,RaycastHit hit, float vertical_dist, float diagonal_dist)
    {
        if (Physics.Raycast(leftFront, out hit, diagonal_dist) && hit.transform.tag == "Vehicle" && Physics.Raycast(rightFront, out hit, diagonal_dist) && hit.transform.tag == "Vehicle")
        {
            if ((Physics.Raycast(ray, out hit2, vertical_dist) && hit2.transform.tag == "Vehicle") || (Physics.Raycast(ray2, out hit2, vertical_dist) && hit2.transform.tag == "Vehicle"))
            {
                if (!isTurnToLeft && !isTurnToRight)
                {
                    vehicleControllerScript.vehicle_speed = Mathf.SmoothDamp(vehicleControllerScript.vehicle_speed, hit.transform.gameObject.GetComponent<VehicleController>().vehicle_speed - 0.3f, ref zref, 0.4f);
                }
            }
            else 
            {
                if (!isTurnToLeft && !isTurnToRight)
                {
                    // Starts from the speed cached at the top of Update, so the rise is relative
                    // to that value.
                    vehicleControllerScript.vehicle_speed = Mathf.SmoothDamp(vehicle_speed, vehicle_speed + 0.3f, ref zref, 0.4f);
                }
            }
        }
    }
    /// <summary>
    /// Flags isChangeSpeed when the first vehicle hit by either side chain has exactly this
    /// vehicle's controller speed, and clears that neighbour's flag. Exact float equality means
    /// only identical values count, such as two vehicles both still at an unchanged 0.5. A flagged
    /// vehicle inside a generation point destroys itself immediately.
    /// </summary>
    void SlowsAdjacentVehicle(Ray rayLeftFront, Ray rayLeftBack, Ray rayLeft, Ray rayLeft1, Ray rayRightFront, Ray rayRightBack, Ray rayRight, Ray rayRight1, RaycastHit hit1, float dist_diagonal, float dist_horizontal)
    {
        // Reset first, so the flag reflects only this call.
        isChangeSpeed = false;
        if (Physics.Raycast(rayLeftFront, out hit1, dist_diagonal) && hit1.transform.tag == "Vehicle")
        {
            if (hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed == vehicleControllerScript.vehicle_speed)
            {
                isChangeSpeed = true;
                hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isChangeSpeed = false;
            }
        }
        else if (Physics.Raycast(rayLeftBack, out hit1, dist_diagonal) && hit1.transform.tag == "Vehicle")
        {
            if (hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed == vehicleControllerScript.vehicle_speed)
            {
                isChangeSpeed = true;
                hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isChangeSpeed = false;
            }
        }
        else if (Physics.Raycast(rayLeft, out hit1, dist_horizontal) && hit1.transform.tag == "Vehicle")
        {
            if (hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed == vehicleControllerScript.vehicle_speed)
            {
                isChangeSpeed = true;
                hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isChangeSpeed = false;
            }
        }
        else if (Physics.Raycast(rayLeft1, out hit1, dist_horizontal) && hit1.transform.tag == "Vehicle")
        {
            if (hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed == vehicleControllerScript.vehicle_speed)
            {
                isChangeSpeed = true;
                hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isChangeSpeed = false;
            }
        }
        if (Physics.Raycast(rayRightFront, out hit1, dist_diagonal) && hit1.transform.tag == "Vehicle")
        {
            if (hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed == vehicleControllerScript.vehicle_speed)
            {
                isChangeSpeed = true;
                hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isChangeSpeed = false;
            }
        }
        else if (Physics.Raycast(rayRightBack, out hit1, dist_diagonal) && hit1.transform.tag == "Vehicle")
        {
            if (hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed == vehicleControllerScript.vehicle_speed)
            {
                isChangeSpeed = true;
                hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isChangeSpeed = false;
            }
        }
        else if (Physics.Raycast(rayRight, out hit1, dist_horizontal) && hit1.transform.tag == "Vehicle")
        {
            if (hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed == vehicleControllerScript.vehicle_speed)
            {
                isChangeSpeed = true;
                hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isChangeSpeed = false;
            }
        }
        else if (Physics.Raycast(rayRight1, out hit1, dist_horizontal) && hit1.transform.tag == "Vehicle")
        {
            if (hit1.transform.gameObject.GetComponent<VehicleController>().vehicle_speed == vehicleControllerScript.vehicle_speed)
            {
                isChangeSpeed = true;
                hit1.transform.gameObject.GetComponent<AutoControlVehicleInTraffic>().isChangeSpeed = false;
            }
        }
        if (isChangeSpeed && isAtGenerationPoint)
        {
            Destroy(gameObject);
        }
        // Also applies the lane-change tilt and straightening, as Update does.
        if (!vehicleControllerScript.isCollidedWithMyCar)
        {
            RotateVehicleWhenChangingLane();
        }
    }

    /// <summary>
    /// Tilts the heading during a lane change. Right: yaw grows by 30 degrees per second while
    /// below 7, which is 0.5 degrees per frame at 60 fps, or about 14 frames to reach 7. Left: from
    /// exactly 0 the first step wraps to about 359.5, since eulerAngles reports 0 to 360, and steps
    /// continue while above 353. A heading near 180 matches neither range, so it does not tilt.
    /// </summary>
    void RotateVehicleWhenChangingLane()
    {
        if (isTurnToRight)
        {
            if (transform.eulerAngles.y < 7f)
            {
                Vector3 rot = transform.eulerAngles;
                rot.y += 30f * Time.deltaTime;
                transform.eulerAngles = rot;
            }
        }
        if (isTurnToLeft)
        {
                if (transform.eulerAngles.y == 0)
                {
                    Vector3 rot = transform.eulerAngles;
                    rot.y -= 30f * Time.deltaTime;
                    transform.eulerAngles = rot;
                } 
                if (transform.eulerAngles.y > 353f)
                {
                    Vector3 rot = transform.eulerAngles;
                    rot.y -= 30f * Time.deltaTime;
                    transform.eulerAngles = rot;
                }
        }
        // Straightening applies only to non-rotated vehicles. SmoothDampAngle takes the short way
        // round, so a yaw of 355 returns through 360 rather than back through 180. Writing a new
        // vector also zeroes pitch and roll, and a value just above 0, under 0.005, is snapped to
        // exactly 0.
        if (!isRotated)
        {
            if (transform.eulerAngles.y != 0f && !isTurnToLeft && !isTurnToRight && !vehicleControllerScript.isCollidedWithMyCar && vehicleControllerScript.enabled)
            {
                transform.eulerAngles = new Vector3 (0f, Mathf.SmoothDampAngle (transform.eulerAngles.y, 0f, ref refVelocity, 0.2f), 0f);
                if (transform.eulerAngles.y < 0.005f) 
                {
                    if (transform.eulerAngles.y > 0f)
                    {
                        transform.eulerAngles = Vector3.zero;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the hit vehicle's parent lane is directly beside this vehicle's lane by
    /// tag. Lane1 and Lane4 have one neighbour, Lane2 and Lane3 two. A Lane2 vehicle hitting a
    /// Lane3 vehicle returns true, and a Lane1 vehicle hitting a Lane3 vehicle returns false. Side
    /// is not checked, so a neighbour on either side counts. The hit transform must have a parent.
    /// </summary>
    bool CheckingAdjacentLanes (RaycastHit hit)
    {
        if (parentObject.tag == "Lane1" && hit.transform.parent.tag == "Lane2")
        {
            return true;
        }
        else if (parentObject.tag == "Lane2")
        {
            if (hit.transform.parent.tag == "Lane1" || hit.transform.parent.tag == "Lane3")
            {
                return true;
            }
        }
        else if (parentObject.tag == "Lane3")
        {
            if (hit.transform.parent.tag == "Lane2" || hit.transform.parent.tag == "Lane4")
            {
                return true;
            }
        }
        else if (parentObject.tag == "Lane4" && hit.transform.parent.tag == "Lane3")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Spins each found wheel about its local x axis by speed times 8 degrees per call, so spin
    /// follows frame rate rather than time. Speed 0.5 gives 4 degrees per frame.
    /// </summary>
    void RotateWheels()
    {
        foreach (Transform child in wheelTransforms)  
        {
            if (child != null)
            {
                child.Rotate(vehicle_speed * 8f, 0, 0);
            }
        } 
    }    

    /// <summary>
    /// Blinks by flipping the active state on each call. Left wins when both flags are set, and
    /// with no turn both indicators are switched off. The first two checks use Unity's object truth
    /// test, so a missing indicator skips its blink.
    /// </summary>
    void IndicatorLights()
    { 
        if (leftIndicator && isTurnToLeft)
        {
            leftIndicator.SetActive (!leftIndicator.activeInHierarchy);
        }
        else if (rightIndicator && isTurnToRight)
        {
            rightIndicator.SetActive (!rightIndicator.activeInHierarchy);
        }
        else if (!isTurnToLeft && !isTurnToRight)
        {
            if (leftIndicator.activeInHierarchy || rightIndicator.activeInHierarchy)
            {
                leftIndicator.SetActive (false);
                rightIndicator.SetActive (false);
            }
        }  
    }

    /// <summary>
    /// Frame-time timer. It adds deltaTime on each call and returns true once the total reaches the
    /// threshold, then restarts from 0. At 60 fps a 0.5 second wait returns true on about the 30th
    /// call. All callers share one accumulator.
    /// </summary>
    bool WaitForSeconds(float waitingTimeInSeconds)
    {
        totalTime += Time.deltaTime;
        if (totalTime >= waitingTimeInSeconds)
        {
            totalTime = 0f;
            return true;
        } 
        else 
        {
            return false;
        } 
    }

    /// <summary>
    /// Reparents the vehicle to the lane whose open x interval contains its position, testing Lane1
    /// through Lane4 in order, and skips crossing vehicles. Exactly on a boundary value, or outside
    /// all four intervals, the parent stays unchanged.
    /// </summary>
    void ChangeLane()
    {
        if (!vehicleControllerScript.isCrossingVehicle)
        {
            if (transform.position.x > lane1Boundary.xMin && transform.position.x < lane1Boundary.xMax)
            {
                transform.parent = lane1.transform;
            }
            else if (transform.position.x > lane2Boundary.xMin && transform.position.x < lane2Boundary.xMax)
            {
                transform.parent = lane2.transform;
            }
            else if (transform.position.x > lane3Boundary.xMin && transform.position.x < lane3Boundary.xMax)
            {
                transform.parent = lane3.transform;
            }
            else if (transform.position.x > lane4Boundary.xMin && transform.position.x < lane4Boundary.xMax)
            {
                transform.parent = lane4.transform;
            }
        }

    }
  
    /// <summary>
    /// Builds every ray once, from the pose at Start. Origins come from placing the marker objects
    /// in world space using bounds offsets, and directions come from the transform at this moment
    /// and are not rebuilt later. Forward-facing, rotated and crossing vehicles each get their own
    /// front layout, and side rays exist only for rotated or straight vehicles.
    /// </summary>
    void CreateRay ()
    {
        // Forward-facing front layout: two rays at x offsets of plus or minus width / 2.5 and one
        // centred, all starting at the front face, z + length / 2. With width 2 the side offsets
        // are 0.8.
        dist = boxCollider.bounds.size.z + 4f;
        rayPos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 2f);
        ray2Pos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 2f);
        ray3Pos.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 2f);
        ray = new Ray(rayPos.transform.position, transform.TransformDirection(Vector3.forward));
        ray2 =new Ray(new Vector3(transform.position.x + boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 2f), transform.TransformDirection(Vector3.forward));
        ray3 = new Ray(new Vector3(transform.position.x, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 2f), transform.TransformDirection(Vector3.forward));
        // A rotated vehicle faces -z, so its front rays start from the -z face, at plus or minus
        // half the width.
        if (isRotated)
        {
            rayPos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f);
            ray2Pos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f);
            ray3Pos.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f);
            ray = new Ray(new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f), transform.TransformDirection(Vector3.forward));
            ray2 = new Ray(new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f), transform.TransformDirection(Vector3.forward));
            ray3 = new Ray(new Vector3(transform.position.x, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f), transform.TransformDirection(Vector3.forward));
        }
        // Crossing vehicles replace those layouts: three parallel rays start from the x face they
        // point toward, spread over z at minus, zero and plus the z extent, and the ray length
        // becomes the x extent.
        if (isOnLeftCrossingRoad)
        {
            dist = boxCollider.bounds.size.x;
            rayPos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z);
            ray2Pos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z + boxCollider.bounds.size.z);
            ray3Pos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z);
            ray = new Ray(new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z), transform.TransformDirection(Vector3.forward));
            ray2 = new Ray(new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z + boxCollider.bounds.size.z), transform.TransformDirection(Vector3.forward));
            ray3 = new Ray(new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z), transform.TransformDirection(Vector3.forward));
        }
        else if (isOnRightCrossingRoad)
        {
            dist = boxCollider.bounds.size.x;
            rayPos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z);
            ray2Pos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z + boxCollider.bounds.size.z);
            ray3Pos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z);
            ray = new Ray(new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z), transform.TransformDirection(Vector3.forward));
            ray2 = new Ray(new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z + boxCollider.bounds.size.z), transform.TransformDirection(Vector3.forward));
            ray3 = new Ray(new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z), transform.TransformDirection(Vector3.forward));
        }
        //Ray back
        rayBackPos.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f);
        // The back ray always starts at the -z face and points along the transform's back
        // direction.
        rayBack = new Ray(rayBackPos.transform.position, transform.TransformDirection(Vector3.back));
        // Side layout: front and back diagonals start near the corners at plus or minus width /
        // 2.5, and two straight rays per side start from the side face at z offsets of length /
        // 3.5 and length / 3. The rotated layout mirrors the straight one's x and z offsets
        // because the vehicle's local axes are flipped.
        if (isRotated)
        {
            dirLeftFront = (transform.forward - transform.right ).normalized;
            rayLeftFrontPos.transform.position = new Vector3 (transform.position.x + boxCollider.bounds.size.x/2.5f, transform.position.y, transform.position.z -boxCollider.bounds.size.z / 2f);
            rayLeftFront = new Ray (rayLeftFrontPos.transform.position, dirLeftFront);

            dirLeftBack = (-transform.forward - transform.right).normalized;
            rayLeftBackPos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 2f);
            rayLeftBack = new Ray(rayLeftBackPos.transform.position, dirLeftBack);

            dirLeft = transform.TransformDirection(Vector3.left);
            rayLeftPos.transform.position = new Vector3 (transform.position.x + boxCollider.bounds.size.x/2f, transform.position.y,transform.position.z-boxCollider.bounds.size.z/3.5f);
            rayLeft = new Ray (rayLeftPos.transform.position, dirLeft);


            rayLeft1Pos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 3f);
            rayLeft1 = new Ray(rayLeft1Pos.transform.position, dirLeft);

            dirRightFront = (transform.forward + transform.right).normalized;
            rayRightFrontPos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f);
            rayRightFront = new Ray(rayRightFrontPos.transform.position, dirRightFront);

            dirRightBack = (-transform.forward + transform.right).normalized;
            rayRightBackPos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 2f);
            rayRightBack = new Ray(rayRightBackPos.transform.position, dirRightBack);

            dirRight = transform.right;
            rayRightPos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 3.5f);
            rayRight = new Ray(rayRightPos.transform.position, dirRight);

            rayRight1Pos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 3f);
            rayRight1 = new Ray(rayRight1Pos.transform.position, dirRight);
        }
        else if (isStraight)
        {
            // Straight layout: left rays start on the -x side and right rays on the +x side, with
            // the front diagonals at +z.
            dirLeftFront = (transform.forward - transform.right ).normalized;
            rayLeftFrontPos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 2f);
            rayLeftFront = new Ray(rayLeftFrontPos.transform.position, dirLeftFront);

            dirLeftBack = (-transform.forward - transform.right).normalized;
            rayLeftBackPos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f);
            rayLeftBack = new Ray(rayLeftBackPos.transform.position, dirLeftBack);

            dirLeft = transform.TransformDirection(Vector3.left);
            rayLeftPos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 3.5f);
            rayLeft = new Ray(rayLeftPos.transform.position, dirLeft);

            rayLeft1Pos.transform.position = new Vector3(transform.position.x - boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 3f);
            rayLeft1 = new Ray(rayLeft1Pos.transform.position, dirLeft);

            dirRightFront = (transform.forward + transform.right).normalized;
            rayRightFrontPos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 2f);
            rayRightFront = new Ray(rayRightFrontPos.transform.position, dirRightFront);

            dirRightBack = (-transform.forward + transform.right).normalized;
            rayRightBackPos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2.5f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 2f);
            rayRightBack = new Ray(rayRightBackPos.transform.position, dirRightBack);

            dirRight = transform.right;
            rayRightPos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z + boxCollider.bounds.size.z / 3.5f);
            rayRight = new Ray(rayRightPos.transform.position, dirRight);

            rayRight1Pos.transform.position = new Vector3(transform.position.x + boxCollider.bounds.size.x / 2f, transform.position.y, transform.position.z - boxCollider.bounds.size.z / 3f);
            rayRight1 = new Ray(rayRight1Pos.transform.position, dirRight);
        }
    }
}
