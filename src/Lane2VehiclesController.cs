using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Lane2Boundary
{
    public float xMin, xMax;
}


/// <summary>
/// Lane 2 at x 8.5–13.5 mirrors lane 1 with the roles swapped. SpawnWaves places oncoming cars, and
/// SpawnWaves2 places same-direction cars after twice startWait.
/// </summary>
public class Lane2VehiclesController : MonoBehaviour {

    public int vehicleCount;
    public int maxAllowedVehicleOnLane;
    public float startWait;
    public float spawnWait;
    float waveWait;
    int index;
    int index2;

    public GameObject roadsBoundary;
    public GameObject gameObj;
    public GameObject vehicleGenerationPoint;
    public float vehicleGenerationDistanceFromMyCar;
    public static bool isInstantiateVehicle = true;
    public GameObject[] vehicles;
    public Vector3 spawnValues;

    public Lane2Boundary lane2Boundary;

    // Use this for initialization
    void Start()
    {

        // This overrides any inspector value, so the lane always starts with a cap of 3.
        maxAllowedVehicleOnLane = 3;
        vehicleGenerationPoint.transform.position = new Vector3(vehicleGenerationPoint.transform.position.x, vehicleGenerationPoint.transform.position.y, gameObj.transform.position.z + vehicleGenerationDistanceFromMyCar);
        StartCoroutine(SpawnWaves());
        if (GameController.isTwoWayMode)
        {
            StartCoroutine(SpawnWaves2());
        }
        

    }
    void Update()
    {
        if (gameObject.transform.childCount == 0)
        {
            isInstantiateVehicle = true;
            // An empty lane sets a 0.5 s interval, faster than lane 1's 1 s refill.
            spawnWait = 0.5f;
        }
        else if (gameObject.transform.childCount > 0)
        {
            spawnWait = 2;
        }


        if (gameObject.transform.childCount <= 1 && MyCarController.current_speed > MultiTouches.third_gear_speed_limit && ScoreAndDist.total_travelled_dist > 3)
        {
            spawnWait = 1.2f;
        }


        vehicleGenerationPoint.transform.position = new Vector3(vehicleGenerationPoint.transform.position.x, vehicleGenerationPoint.transform.position.y, roadsBoundary.transform.position.z + vehicleGenerationDistanceFromMyCar);
        spawnValues.z = vehicleGenerationPoint.transform.position.z;

        // These caps match lane 1: 3 for over 70 up to 100 km/h, 4 above 100 km/h, otherwise 3.
        // The <= check lets the lane hold one car more than the cap.
        if (MyCarController.speed_kmph > 70 && MyCarController.speed_kmph <= 100 && ScoreAndDist.total_travelled_dist > 3 && maxAllowedVehicleOnLane != 3)
        {
            maxAllowedVehicleOnLane = 3;
        }
        else if (MyCarController.speed_kmph > 100 && ScoreAndDist.total_travelled_dist > 5 && maxAllowedVehicleOnLane != 4)
        {
            maxAllowedVehicleOnLane = 4;
        }
        else if (maxAllowedVehicleOnLane != 3)
        {
            maxAllowedVehicleOnLane = 3;
        }
    }
    IEnumerator SpawnWaves()
    {
        yield return new WaitForSeconds(startWait);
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
                    while (temp == index2)
                    {
                        temp = Random.Range(0, vehicles.Length);
                    }
                    index2 = temp;
                    Vector3 spawnPosition = new Vector3(Random.Range(8.5f, 13.5f), vehicles[index2].transform.position.y, spawnValues.z);
                    // The clone is rotated 180° to face oncoming, then the prefab's rotation is
                    // reset for later spawns.
                    GameObject vehicle = Instantiate(vehicles[index2], spawnPosition, Quaternion.Euler(0, 180, 0)) as GameObject;
                    vehicle.transform.parent = gameObject.transform;

                    vehicles[index2].transform.rotation = Quaternion.Euler(0, 0, 0);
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
            for (int i = 0; i <vehicleCount; i++)
            {

                // Only the same-direction spawner pauses while the player is braking.
                if (!MyCarController.isBrakePressed && !MyCarController.isCarCollidedBySides && gameObject.transform.childCount <= maxAllowedVehicleOnLane && isInstantiateVehicle)
                {
                    if (GameController.isOneWayMode || (GameController.isTwoWayMode && GameController.isDriveInLeft))
                    {
                        int temp = Random.Range(0, vehicles.Length);
                        while (temp == index)
                        {
                            temp = Random.Range(0, vehicles.Length);
                        }
                        index = temp;
                        vehicles[index].transform.rotation = Quaternion.Euler(0, 0, 0);
                        Vector3 spawnPosition = new Vector3(Random.Range(8.5f, 13.5f), vehicles[index].transform.position.y, spawnValues.z);
                        GameObject vehicle = Instantiate(vehicles[index], spawnPosition, Quaternion.identity) as GameObject;
                        vehicle.transform.parent = gameObject.transform;
                    }                    
                }
                yield return new WaitForSeconds(spawnWait);
            }
            yield return new WaitForSeconds(waveWait);
        }
    }

}
