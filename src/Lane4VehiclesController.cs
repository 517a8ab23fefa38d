/*
 * Spawns traffic vehicles as children of its own object on one lane, with x between 32.8 and 37
 * and z taken from vehicleGenerationPoint. SpawnWaves covers one-way mode and two-way mode without
 * left-hand driving. SpawnWaves2 starts only if two-way mode is on at Start, and spawns vehicles
 * turned 180 degrees when driving on the left. Each coroutine sets its own spawnWait from the
 * child count and distance before waiting. LateUpdate only raises or lowers
 * maxAllowedVehicleOnLane. The shared static isInstantiateVehicle flag is cleared with reference
 * to lanes 1 and 3.
 */
using System.Collections;
using UnityEngine;

public class Lane4VehiclesController : MonoBehaviour {
    /// <summary>
    /// Sets the number of spawn attempts per wave; waveWait adds 1 s between waves.
    /// </summary>
    public int vehicleCount;
    public int maxAllowedVehicleOnLane;
    public float vehicleGenerationDistanceFromMyCar;

    /// <summary>
    /// Being static, this flag is shared by all instances and read by other lane controllers.
    /// </summary>
    public static bool isInstantiateVehicle;

    public GameObject[] vehicles;
    public Vector3 spawnValues;
    public GameObject roadsBoundary;

    public GameObject vehicleGenerationPoint;

    public Lane4Boundary lane4Boundary;

    /// <summary>
    /// The first coroutine starts after 3 s and the second after 6 s.
    /// </summary>
    private float startWait = 3;
    private float spawnWait = 2;
    private float waveWait = 1;

    private int index;
    private int index2;

    void Start () {
        maxAllowedVehicleOnLane = 2;
        StartCoroutine (SpawnWaves ());

        if (GameController.isTwoWayMode) {
            StartCoroutine (SpawnWaves2 ());
        }
    }

    void LateUpdate () {
        // The bounds are exclusive: at exactly 90 km/h neither branch matches and the limit
        // returns to 2. For example, 80 km/h after 4 units gives 3, and 95 km/h after 6 units
        // gives 4.
        if (MyCarController.speed_kmph > 70 && MyCarController.speed_kmph < 90 && ScoreAndDist.total_travelled_dist > 3) {
            maxAllowedVehicleOnLane = 3;
        } else if (MyCarController.speed_kmph > 90 && ScoreAndDist.total_travelled_dist > 5) {
            maxAllowedVehicleOnLane = 4;
        } else if (maxAllowedVehicleOnLane != 2) {
            maxAllowedVehicleOnLane = 2;
        }
    }

    IEnumerator SpawnWaves () {
        yield return new WaitForSeconds (startWait);

        while (true) {
            for (int i = 0; i < vehicleCount; i++) {
                // This lane closes while it already holds a vehicle and neither lane 1 nor lane 3
                // is spawning.
                if (transform.childCount > 0 && !Lane1VehiclesController.isInstantiateVehicle && !Lane3VehiclesController.isInstantiateVehicle) {
                    isInstantiateVehicle = false;
                }

                spawnValues.z = vehicleGenerationPoint.transform.position.z;

                // Because the test uses <=, a lane whose limit is 2 can still receive a third
                // vehicle.
                if (!MyCarController.isBrakePressed && !MyCarController.isCarCollidedBySides && gameObject.transform.childCount <= maxAllowedVehicleOnLane && isInstantiateVehicle) {
                    if (GameController.isOneWayMode || (GameController.isTwoWayMode && !GameController.isDriveInLeft)) {
                        int temp = Random.Range (0, vehicles.Length);

                        // With a single prefab there is nothing to reroll to.
                        while (temp == index && vehicles.Length > 1) {
                            temp = Random.Range (0, vehicles.Length);
                        }

                        index = temp;

                        // Only the last two prefabs qualify as lane-changing vehicles, and the
                        // first lane to spawn one clears lane 1's request flag.
                        if (Lane1VehiclesController.isInstantiateChangingLaneVehicle) {
                            if (index == vehicles.Length - 1 || index == vehicles.Length - 2) {
                                vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().canTurn = true ;

                                vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().isAbleToChangeLane = true ;

                                Lane1VehiclesController.isInstantiateChangingLaneVehicle = false;
                            }
                        }

                        vehicles[index].transform.rotation = Quaternion.identity;

                        Vector3 spawnPosition = new Vector3 (Random.Range (32.8f, 37f), vehicles[index].transform.position.y, spawnValues.z);

                        // The clone inherits the turn flags that were set on the prefab just
                        // before this call.
                        GameObject vehicle = Instantiate (vehicles[index], spawnPosition, Quaternion.identity) as GameObject;

                        vehicle.transform.parent = gameObject.transform;

                        // The prefab's flags are reset after cloning so later copies of it stay in
                        // their lane.
                        if (index == vehicles.Length - 1 || index == vehicles.Length - 2) {
                            vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().canTurn = false ;

                            vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().isAbleToChangeLane = false ;
                        }
                    }
                }

                // An empty lane reopens spawning and waits 1 s; otherwise the wait is 3 s.
                if (gameObject.transform.childCount == 0) {
                    isInstantiateVehicle = true;
                    spawnWait = 1f;
                } else if (gameObject.transform.childCount > 0) {
                    spawnWait = 3f;
                }

                // This overrides the value above. For example, one vehicle at distance 3 first
                // gives 3 s, then 1 s here.
                if (gameObject.transform.childCount <= 1 && ScoreAndDist.total_travelled_dist > 2.5f) {
                    spawnWait = 1f;
                }

                yield return new WaitForSeconds (spawnWait);
            }
            yield return new WaitForSeconds (waveWait);
        }
    }

    IEnumerator SpawnWaves2 () {
        yield return new WaitForSeconds (startWait * 2);

        while (true) {
            for (int i = 0; i < vehicleCount; i++) {
                if (transform.childCount > 0 && !isInstantiateVehicle) {
                    isInstantiateVehicle = false;
                }

                spawnValues.z = vehicleGenerationPoint.transform.position.z;

                // Unlike SpawnWaves, this loop ignores the brake and folds the mode check into the
                // same condition.
                if (!MyCarController.isCarCollidedBySides && gameObject.transform.childCount <= maxAllowedVehicleOnLane && isInstantiateVehicle && GameController.isTwoWayMode && GameController.isDriveInLeft) {
                    int temp = Random.Range (0, vehicles.Length);

                    while (temp == index2 && vehicles.Length > 1) {
                        temp = Random.Range (0, vehicles.Length);
                    }

                    index2 = temp;

                    Vector3 spawnPosition = new Vector3 (Random.Range (32.8f, 37f), vehicles[index2].transform.position.y, spawnValues.z);

                    // A 180-degree turn about y makes these vehicles face the opposite way to
                    // those from SpawnWaves.
                    GameObject vehicle = Instantiate (vehicles[index2], spawnPosition, Quaternion.Euler (0, 180, 0)) as GameObject;

                    vehicle.transform.parent = gameObject.transform;

                    vehicles[index2].transform.rotation = Quaternion.identity;
                }

                if (gameObject.transform.childCount == 0) {
                    isInstantiateVehicle = true;
                    spawnWait = 1f;
                } else if (gameObject.transform.childCount > 0) {
                    spawnWait = 3f;
                }

                // This coroutine uses 1.5 s rather than 1 s for a near-empty lane after 2.5 units.
                if (gameObject.transform.childCount <= 1 && ScoreAndDist.total_travelled_dist > 2.5f) {
                    spawnWait = 1.5f;
                }

                yield return new WaitForSeconds (spawnWait);
            }

            yield return new WaitForSeconds (waveWait);
        }
    }
}

/// <summary>
/// The class is serializable so a Lane4Boundary field can show and store xMin and xMax in the
/// Inspector.
/// </summary>
[System.Serializable]
public class Lane4Boundary {
    public float xMin, xMax;
}
