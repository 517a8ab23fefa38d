/*
 * Spawns vehicles in a lane band at x −16.5 to −11, with the same structure as the first lane's
 * controller but its own timings. LateUpdate tunes spawnWait and maxAllowedVehicleOnLane;
 * SpawnWaves adds same-direction traffic, and in two-way mode SpawnWaves2 adds opposite-facing
 * traffic. It draws on the lane-changing allowance through Lane1VehiclesController's static flag,
 * and that controller reads this class's static isInstantiateVehicle. The spawn z comes from
 * vehicleGenerationPoint, which this script never moves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Lane2Boundary
{
    public float xMin, xMax;
}


public class Lane2VehiclesController : MonoBehaviour
{
    public int vehicleCount;
    public int maxAllowedVehicleOnLane;
    public float vehicleGenerationDistanceFromMyCar;
    /// <summary>
    /// Never assigned, so it is 0: SpawnWaves starts at once, and SpawnWaves2's doubled wait is
    /// also 0.
    /// </summary>
    private float startWait;
    private float spawnWait = 4f;
    private float waveWait = 1f;

    public static bool isInstantiateVehicle;

    public GameObject[] vehicles;
    public Vector3 spawnValues;

    public GameObject roadsBoundary;
    public GameObject vehicleGenerationPoint;

    public Lane2Boundary lane2Boundary;

    private int index;
    private int index2;

    void Start()
    {
        maxAllowedVehicleOnLane = 2;

        StartCoroutine(SpawnWaves());

        if (GameController.isTwoWayMode)
        {
            StartCoroutine(SpawnWaves2());
        }
    }

    void LateUpdate()
    {

        // Interval is 1 s for an empty lane and 4 s otherwise, then 2 s when at most one vehicle
        // remains past distance 3.5 at third-gear speed or more.
        if (this.gameObject.transform.childCount == 0)
        {
            isInstantiateVehicle = true;
            spawnWait = 1f;
        }
        else if (this.gameObject.transform.childCount > 0)
        {
            spawnWait = 4f;
        }
        if (this.gameObject.transform.childCount <= 1 && ScoreAndDist.total_travelled_dist > 3.5f && MyCarController.current_speed >= MultiTouches.third_gear_speed_limit)
        {
            spawnWait = 2f;
        }
        // Capacity is 3 strictly between 70 and 90 km/h after distance 3, 4 above 90 after
        // distance 5, and 2 otherwise. Exactly 90 km/h matches neither speed test and gives 2.
        if ((MyCarController.speed_kmph > 70f && MyCarController.speed_kmph < 90f) && ScoreAndDist.total_travelled_dist > 3f)
        {
            maxAllowedVehicleOnLane = 3;
        }
        else if (MyCarController.speed_kmph > 90 && ScoreAndDist.total_travelled_dist > 5f)
        {
            maxAllowedVehicleOnLane = 4;

        }
        else if (maxAllowedVehicleOnLane != 2)
        {
            maxAllowedVehicleOnLane = 2;
        }

    }


    IEnumerator SpawnWaves()
    {
        yield return new WaitForSeconds(startWait);

        while (true)
        {
            for (int i = 0; i < vehicleCount; i++)
            {

                // Stops this lane once it has a vehicle and neither Lane1 nor Lane3 is spawning.
                if (transform.childCount > 0 && !Lane1VehiclesController.isInstantiateVehicle && !Lane3VehiclesController.isInstantiateVehicle)
                    isInstantiateVehicle = false;

                spawnValues.z = vehicleGenerationPoint.transform.position.z;

                if (!MyCarController.isBrakePressed && !MyCarController.isCarCollidedBySides && !GameController.isPaused && this.gameObject.transform.childCount <= maxAllowedVehicleOnLane && isInstantiateVehicle)
                {
                    if (GameController.isOneWayMode || (GameController.isTwoWayMode && GameController.isDriveInLeft))
                    {

                        // With two or more prefabs, re-rolls so the same one is not picked twice in a row.
                        int temp = Random.Range(0, vehicles.Length);
                        while (temp == index && vehicles.Length > 1)
                        {
                            temp = Random.Range(0, vehicles.Length);
                        }
                        index = temp;


                        // Uses Lane1VehiclesController's static allowance, so a lane-changer
                        // spawned here uses the same allowance as one in lane 1 until that class's
                        // timer sets it again.
                        if (Lane1VehiclesController.isInstantiateChangingLaneVehicle)
                        {
                            if (index == vehicles.Length - 1 || index == vehicles.Length - 2)
                            {
                                // Set on the prefab so the clone inherits them; they are reset on
                                // the prefab right after cloning.
                                vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().canTurn = true;
                                vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().isAbleToChangeLane = true;

                                Lane1VehiclesController.isInstantiateChangingLaneVehicle = false;
                            }
                        }


                        Vector3 spawnPosition = new Vector3(Random.Range(-16.5f, -11f), vehicles[index].transform.position.y, spawnValues.z);

                        GameObject vehicle = Instantiate(vehicles[index], spawnPosition, Quaternion.identity) as GameObject;
                        vehicle.transform.parent = this.gameObject.transform;

                        if (index == vehicles.Length - 1 || index == vehicles.Length - 2)
                        {
                            vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().canTurn = false;
                            vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().isAbleToChangeLane = false;
                        }
                    }




                }
                // The wait length is taken when the wait starts, so a value LateUpdate sets during
                // the wait applies only to the next slot.
                yield return new WaitForSeconds(spawnWait);



            }
            yield return new WaitForSeconds(waveWait);
        }

    }

    IEnumerator SpawnWaves2()
    {
        yield return new WaitForSeconds(startWait * 2f);

        while (true)
        {
            for (int i = 0; i < vehicleCount; i++)
            {

                if (transform.childCount > 0 && !isInstantiateVehicle)
                    isInstantiateVehicle = false;

                spawnValues.z = vehicleGenerationPoint.transform.position.z;

                if (!MyCarController.isBrakePressed && !MyCarController.isCarCollidedBySides && this.gameObject.transform.childCount <= maxAllowedVehicleOnLane && isInstantiateVehicle && GameController.isTwoWayMode && !GameController.isDriveInLeft)
                {

                    int temp = Random.Range(0, vehicles.Length);
                    while (temp == index2 && vehicles.Length > 1)
                    {
                        temp = Random.Range(0, vehicles.Length);
                    }
                    index2 = temp;


                    Vector3 spawnPosition = new Vector3(Random.Range(-16.5f, -11f), vehicles[index2].transform.position.y, spawnValues.z);

                    // Turned 180° so it faces opposite to the vehicles from SpawnWaves.
                    GameObject vehicle = Instantiate(vehicles[index2], spawnPosition, Quaternion.Euler(0, 180, 0)) as GameObject;
                    vehicle.transform.parent = this.gameObject.transform;

                    vehicles[index2].transform.rotation = Quaternion.identity;

                }
                // Writes the same spawnWait field that LateUpdate sets, choosing 1 or 3 s.
                // LateUpdate overwrites it on later frames, but this slot's wait uses the value
                // just chosen.
                if (this.gameObject.transform.childCount == 0)
                {
                    isInstantiateVehicle = true;
                    spawnWait = 1f;
                }
                else if (this.gameObject.transform.childCount > 0)
                {
                    spawnWait = 3f;
                }
                yield return new WaitForSeconds(spawnWait);



            }
            yield return new WaitForSeconds(waveWait);
        }

    }
}
