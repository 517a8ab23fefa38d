/*
 * Spawns traffic on one lane ahead of the player's car. LateUpdate keeps the spawn point a fixed
 * distance ahead of the road boundary and tunes the spawn interval and lane capacity from speed
 * and distance travelled. SpawnWaves fills the lane with same-direction vehicles, and in two-way
 * mode SpawnWaves2 adds opposite-facing ones. Both static flags are shared with other lane
 * controllers, and a frame timer re-enables lane-changing vehicles 15 to 24 seconds after one
 * spawns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class Lane1Boundary
{
	public float xMin, xMax;
}


public class Lane1VehiclesController : MonoBehaviour {

    public int vehicleCount;
    public int maxAllowedVehicleOnLane;
    /// <summary>
    /// Seconds before SpawnWaves starts; SpawnWaves2 waits twice this, 16 s.
    /// </summary>
    float startWait = 8;
    float spawnWait = 2;
    int waitTime =20;
    /// <summary>
    /// Never assigned, so it stays 0 and waves run back to back.
    /// </summary>
    float waveWait;
    public float vehicleGenerationDistanceFromMyCar;
    int index;
    int index2;
    public bool isCompeletedLane1Boundary;

    public GameObject roadsBoundary;
    public GameObject gameObj;
    public GameObject vehicleGenerationPoint;
    /// <summary>
    /// Static, so it is shared by every instance and read by other lane scripts. It is set when
    /// this lane empties and cleared by SpawnWaves when neighbouring lanes are not spawning.
    /// </summary>
    public static bool isInstantiateVehicle = true;
    public GameObject[] vehicles;
    public Vector3 spawnValues;
    /// <summary>
    /// Allowance for a lane-changing vehicle: set again by the timer in LateUpdate, and cleared by
    /// a lane spawner when it spawns one.
    /// </summary>
    public static bool isInstantiateChangingLaneVehicle = true;

    public Lane1Boundary lane1Boundary;
    // Use this for initialization
    void Start()
    {
        waitTime = 20;
        maxAllowedVehicleOnLane = 2;
        vehicleGenerationPoint.transform.position = new Vector3(vehicleGenerationPoint.transform.position.x, vehicleGenerationPoint.transform.position.y, gameObj.transform.position.z + vehicleGenerationDistanceFromMyCar);
        StartCoroutine(SpawnWaves());
        if (GameController.isTwoWayMode)
        {
            StartCoroutine(SpawnWaves2()); 
        }
   

    }
    void LateUpdate()
    {
        if (gameObject.transform.childCount == 0)
        {
            // Empty lane: spawning is re-enabled and the interval drops to 1 s.
            isInstantiateVehicle = true;
            spawnWait = 1;
        }
        else if(gameObject.transform.childCount > 0)
        {
            spawnWait = 2;
        }

        // Checked after the empty/non-empty choice so it overrides it: with at most one vehicle,
        // above third-gear speed and past distance 3, the interval becomes 1.2 s.
        if (gameObject.transform.childCount <= 1 && MyCarController.current_speed > MultiTouches.third_gear_speed_limit && ScoreAndDist.total_travelled_dist > 3)
        {
            spawnWait = 1.2f;
        }

        vehicleGenerationPoint.transform.position = new Vector3(vehicleGenerationPoint.transform.position.x, vehicleGenerationPoint.transform.position.y, roadsBoundary.transform.position.z + vehicleGenerationDistanceFromMyCar);
        spawnValues.z = vehicleGenerationPoint.transform.position.z;

        // Capacity is 3 from just over 70 up to 100 km/h after distance 3, 4 above 100 km/h after
        // distance 5, and 3 otherwise. For example, 120 km/h at distance 4 fails both tests and
        // falls back to 3; the Start value of 2 lasts only until the first LateUpdate.
        if (MyCarController.speed_kmph > 70 && MyCarController.speed_kmph <= 100 && ScoreAndDist.total_travelled_dist > 3 && maxAllowedVehicleOnLane != 3)
        {
            maxAllowedVehicleOnLane = 3;
        }
        else if (MyCarController.speed_kmph > 100 && ScoreAndDist.total_travelled_dist > 5)
        { 
            maxAllowedVehicleOnLane = 4;
        }
        else if (maxAllowedVehicleOnLane != 3)
        { 
            maxAllowedVehicleOnLane = 3;
        }

        // WaitForSeconds runs first in this condition, so the timer ticks every frame. While the
        // flag is already true, the else branch zeroes t, so time only builds up after a
        // lane-changer has spawned and cleared the flag.
        if (WaitForSeconds(waitTime) && !isInstantiateChangingLaneVehicle)
        {
            isInstantiateChangingLaneVehicle = true;
        }

        else if (isInstantiateChangingLaneVehicle && t != 0)
        {
            t = 0;
            waitTime = Random.Range(15, 25);//choose the next random after instantiating a vehicle in changinglane

        }


    }

    IEnumerator SpawnWaves()
    {
        yield return new WaitForSeconds(startWait);
        while (true)
        {
            for (int i = 0; i < vehicleCount; i++)
            {
                // This lane stops spawning once it has a vehicle and neither Lane2 nor Lane4 is
                // spawning.
                if (transform.childCount > 0 && !Lane2VehiclesController.isInstantiateVehicle && !Lane4VehiclesController.isInstantiateVehicle)
                {
                    isInstantiateVehicle = false;
                }


                // The count test is <=, so with a capacity of 3 a fourth vehicle can still be
                // added.
                if (!MyCarController.isBrakePressed && !MyCarController.isCarCollidedBySides && !GameController.isPaused &&  gameObject.transform.childCount <= maxAllowedVehicleOnLane && isInstantiateVehicle)
                {
                    if (GameController.isOneWayMode || (GameController.isTwoWayMode && GameController.isDriveInLeft))
                    {
                        int temp = Random.Range(0, vehicles.Length);
                        // With two or more prefabs, re-rolls so the same one is not picked twice
                        // in a row.
                        while (temp == index && vehicles.Length > 1)
                        {
                            temp = Random.Range(0, vehicles.Length);
                        }
                        index = temp;

                        if (isInstantiateChangingLaneVehicle)
                        {
                            // The last two prefabs carry the lane-change flags. These are set on
                            // the prefab itself so the clone inherits them, and they are reset on
                            // the prefab after cloning.
                            if (index == vehicles.Length -1 || index == vehicles.Length -2)
                            {
                                vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().canTurn = true;
                                vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().isAbleToChangeLane  = true;
                                isInstantiateChangingLaneVehicle = false;
                            }
                        }

                        vehicles[index].transform.rotation = Quaternion.identity;
                        // Random x within this lane's band, z at the spawn point ahead of the
                        // player.
                        Vector3 spawnPosition = new Vector3(Random.Range(-37.0f, -32.5f), vehicles[index].transform.position.y, spawnValues.z);
                        GameObject vehicle = Instantiate(vehicles[index], spawnPosition, Quaternion.identity) as GameObject;
                        vehicle.transform.parent = gameObject.transform;

                        if (index == vehicles.Length - 1 || index == vehicles.Length - 2)
                        {
                            vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().canTurn = false;
                            vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().isAbleToChangeLane = false;
                        }
                    }
                }
                yield return new WaitForSeconds(spawnWait);
            }
            yield return new WaitForSeconds(waveWait);
        }
    }

    IEnumerator SpawnWaves2()
    {
        yield return new WaitForSeconds(startWait*2);
        while (true)
        {
            for (int i = 0; i < vehicleCount; i++)
            {
                if (transform.childCount > 0 && !isInstantiateVehicle)
                {
                    isInstantiateVehicle = false;
                }

                spawnValues.z = roadsBoundary.transform.position.z + vehicleGenerationDistanceFromMyCar;
                if (!MyCarController.isCarCollidedBySides && gameObject.transform.childCount <= maxAllowedVehicleOnLane && isInstantiateVehicle && GameController.isTwoWayMode && !GameController.isDriveInLeft)
                {
                    int temp = Random.Range(0, vehicles.Length);
                    while (temp == index2 && vehicles.Length > 1)
                    {
                        temp = Random.Range(0, vehicles.Length);
                    }
                    index2 = temp;

                    Vector3 spawnPosition = new Vector3(Random.Range(-37.0f, -32.5f), vehicles[index2].transform.position.y, spawnValues.z);
                    // Turned 180° so it faces opposite to the vehicles from SpawnWaves; the
                    // prefab's rotation is reset after cloning.
                    GameObject vehicle = Instantiate(vehicles[index2], spawnPosition, Quaternion.Euler(0, 180, 0)) as GameObject;
                    vehicle.transform.parent = gameObject.transform;

                    vehicles[index2].transform.rotation = Quaternion.identity;
                }

                if (gameObject.transform.childCount == 0)
                {
                    isInstantiateVehicle = true;
                    spawnWait = 1;
                }
                else if (gameObject.transform.childCount > 0)
                {
                    spawnWait = 2;
                }

                // Waits one second less than spawnWait: 0 s with an empty lane, 1 s with vehicles,
                // 0.2 s in the 1.2 s case.
                yield return new WaitForSeconds(spawnWait-1);
            }
            yield return new WaitForSeconds(waveWait);
        }
    }


    float t;
    /// <summary>
    /// Frame timer: adds Time.deltaTime to t on each call and returns true once t reaches the
    /// limit. It then resets t and rolls the next limit from 15 to 24 whole seconds.
    /// </summary>
    bool WaitForSeconds( float waitingTimeInSeconds)
    {
        t = t +Time.deltaTime;
        if (t >= waitingTimeInSeconds)
        {
            t = 0; //so that when this func is called subsequently, it starts from here
            waitTime = Random.Range(15, 25);//choose the next random after ending the timer
            return true;
        }
        return false;

    }
    
}
