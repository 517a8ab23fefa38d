/*
 * Spawns crossing vehicles from a spawner parented under CrossingLeft or CrossingRight. Update
 * turns the shared GameController.isInstantiateCrossingVehicles request into this spawner's local
 * isInstantiateVehicle flag. The SpawnWaves2 coroutine then spawns one vehicle when that flag is
 * set and the spawner has no child vehicle, and clears both flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Lane1Boundary1
{
    public float xMin, xMax;
}


public class Lane1Crossing : MonoBehaviour {

    /// <summary>
    /// Number of spawn slots per wave; each slot waits spawnWait seconds whether or not it spawns.
    /// </summary>
    public int vehicleCount;
    public bool isInstantiateVehicle;
    public GameObject[] vehicles;
    public Vector3 spawnValues;
    float spawnWait =2;
    float startWait = 1;
    /// <summary>
    /// Never assigned here, so it stays 0 and waves follow each other without pause.
    /// </summary>
    float waveWait;
    int index2;

    public Lane1Boundary1 lane1Boundary1;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(SpawnWaves2());
    }

    void Update()
    {


        if (GameController.isOneWayMode && GameController.isInstantiateCrossingVehicles)
        {
            // One-way mode: 0 picks the left crossing and 1 the right, since Random.Range excludes
            // its int maximum. Every spawner rolls, so the first one whose roll matches its own
            // side claims the request and clears the shared flag.
            GameController.crossingVehicleDecider = Random.Range(0, 2);
            if (transform.parent.name == "CrossingLeft" && GameController.crossingVehicleDecider ==0 )
            {
                isInstantiateVehicle = true;
                GameController.isInstantiateCrossingVehicles = false;
            }
            if (transform.parent.name == "CrossingRight" && GameController.crossingVehicleDecider == 1)
            {
                isInstantiateVehicle = true;
                GameController.isInstantiateCrossingVehicles = false;
            }

        }

        if (GameController.isTwoWayMode && GameController.isInstantiateCrossingVehicles)
        {
            // Two-way mode: driving on the left lets only the right crossing spawn, otherwise only
            // the left.
            if (GameController.isDriveInLeft)
            {
                if (transform.parent.name == "CrossingLeft")
                {
                    isInstantiateVehicle = false;
                }
                if (transform.parent.name == "CrossingRight")
                {
                    isInstantiateVehicle = true;
                }
            }

            if (!GameController.isDriveInLeft)
            {
                if (transform.parent.name == "CrossingLeft")
                {
                    GameController.isInstantiateCrossingVehicles = false;
                    isInstantiateVehicle = true;
                }
                if (transform.parent.name == "CrossingRight")
                {
                    GameController.isInstantiateCrossingVehicles = false;
                    isInstantiateVehicle = false;
                }
            }


        }
    }

    IEnumerator SpawnWaves2()
    {
        yield return new WaitForSeconds(startWait);
        while (true)
        {
            for (int i = 0; i < vehicleCount; i++)
            {
                // Spawns only when the brake is released and no earlier crossing vehicle is still
                // parented here, so a new one appears only after the last has gone.
                if (!MyCarController.isBrakePressed && gameObject.transform.childCount <=0)
                {
                    if (isInstantiateVehicle)
                    {
                        int temp = Random.Range(0, vehicles.Length);
                        // With two or more entries, the check stops the same prefab from
                        // appearing twice in a row.
                        while (temp == index2 && vehicles.Length > 1)
                        {
                            temp = Random.Range(0, vehicles.Length);
                        }
                        index2 = temp;
                        // The prefab's components are switched before cloning so the clone starts
                        // with CrossingVehicleController enabled, then switched back afterwards,
                        // leaving the prefab as it was.
                        vehicles[index2].GetComponent<VehicleController>().enabled = false;
                        vehicles[index2].GetComponent<CrossingVehicleController>().enabled = true;
                        // Uses the spawner's x and the prefab's height, with z up to 30 units
                        // either side of the spawner.
                        Vector3 spawnPosition = new Vector3(transform.position.x, vehicles[index2].transform.position.y, Random.Range(transform.position.z - 30, transform.position.z + 30));
                        // Takes only the spawner's yaw.
                        GameObject vehicle = Instantiate(vehicles[index2], spawnPosition, Quaternion.Euler(0, transform.eulerAngles.y, 0)) as GameObject;
                        vehicle.transform.parent = gameObject.transform;
                        vehicles[index2].GetComponent<VehicleController>().enabled = true;
                        vehicles[index2].GetComponent<CrossingVehicleController>().enabled = false;
                        vehicles[index2].transform.rotation = Quaternion.identity;
                        GameController.isInstantiateCrossingVehicles = false;
                        isInstantiateVehicle = false;
                    }
                }
                yield return new WaitForSeconds(spawnWait);
            }
            yield return new WaitForSeconds(waveWait);
        }
    }

}
