/*
 * Spawns traffic vehicles as children of its own object on one lane, with x between 11 and 16.4
 * and z taken from vehicleGenerationPoint. SpawnWaves handles one-way mode and two-way mode
 * without left-hand driving. SpawnWaves2 starts only if two-way mode is on at Start, and spawns
 * vehicles turned 180 degrees when driving on the left. LateUpdate adjusts spawnWait and
 * maxAllowedVehicleOnLane every frame from speed, distance and child count, and the coroutines
 * read both values. The static isInstantiateVehicle flag is shared across instances and compared
 * with the flags of other lanes to decide when this lane may spawn.
 */
using System.Collections;
using UnityEngine;

public class Lane3VehiclesController : MonoBehaviour {
    /// <summary>
    /// Sets the number of spawn attempts per wave; each attempt is followed by a spawnWait pause
    /// whether or not a vehicle appears.
    /// </summary>
    public int vehicleCount;
    public int maxAllowedVehicleOnLane;
    public float vehicleGenerationDistanceFromMyCar;

    /// <summary>
    /// Being static, this flag is shared by every instance and read by other lane controllers. It
    /// is set when the lane empties and cleared while the lane holds vehicles and lanes 2 and 4 are
    /// not spawning.
    /// </summary>
    public static bool isInstantiateVehicle;

    public GameObject[] vehicles;
    public GameObject roadsBoundary;
    public GameObject vehicleGenerationPoint;

    public Vector3 spawnValues;

    public Lane3Boundary lane3Boundary;

    private float startWait = 10;
    private float spawnWait = 3;
    /// <summary>
    /// Nothing here assigns waveWait, so it stays 0 and a new wave begins right after the last
    /// attempt's wait.
    /// </summary>
    private float waveWait;

    /// <summary>
    /// These store the last prefab index used by each coroutine, for the reroll loops. Both start
    /// at 0, so with two or more prefabs the first pick also skips index 0.
    /// </summary>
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
        if (gameObject.transform.childCount == 0) {
            isInstantiateVehicle = true;
        }

        // The pause drops to 1.3 s when the lane holds at most one vehicle, more than 2.5 distance
        // units are covered and the car is at third-gear speed or faster; otherwise it is 3 s.
        if (gameObject.transform.childCount <= 1 && ScoreAndDist.total_travelled_dist > 2.5f && MyCarController.current_speed >= MultiTouches.third_gear_speed_limit) {
            spawnWait = 1.3f;
        } else {
            spawnWait = 3;
        }

        // The bounds are exclusive, so at exactly 70 or 100 km/h the limit falls back to 2. For
        // example, 85 km/h after 4 units gives 3, and 120 km/h after 6 units gives 4.
        if (MyCarController.speed_kmph > 70 && MyCarController.speed_kmph < 100 && ScoreAndDist.total_travelled_dist > 3) {
            maxAllowedVehicleOnLane = 3;

        } else if (MyCarController.speed_kmph > 100 && ScoreAndDist.total_travelled_dist > 5) {
            maxAllowedVehicleOnLane = 4;

        } else if (maxAllowedVehicleOnLane != 2) {
            maxAllowedVehicleOnLane = 2;
        }
    }

    IEnumerator SpawnWaves () {
        yield return new WaitForSeconds (startWait);

        while (true) {
            for (int i = 0; i < vehicleCount; i++) {
                // This lane closes while it already holds a vehicle and neither lane 2 nor lane 4
                // is spawning.
                if (transform.childCount > 0 && !Lane2VehiclesController.isInstantiateVehicle && !Lane4VehiclesController.isInstantiateVehicle) {
                    isInstantiateVehicle = false;
                }

                spawnValues.z = vehicleGenerationPoint.transform.position.z;

                // Because the test uses <=, a lane whose limit is 2 can still receive a third
                // vehicle.
                if (!MyCarController.isBrakePressed && !MyCarController.isCarCollidedBySides && gameObject.transform.childCount <= maxAllowedVehicleOnLane && isInstantiateVehicle) {
                    if (GameController.isOneWayMode || (GameController.isTwoWayMode && !GameController.isDriveInLeft)) {
                        int temp = Random.Range (0, vehicles.Length);

                        // Rerolls so the same prefab never comes twice in a row, when vehicles has
                        // at least two entries.
                        while (temp == index && vehicles.Length > 1) {
                            temp = Random.Range (0, vehicles.Length);
                        }

                        index = temp;

                        // Only the last two prefabs can become lane-changing vehicles, and the
                        // first lane to spawn one clears the shared request flag.
                        if (Lane1VehiclesController.isInstantiateChangingLaneVehicle) {
                            if (index == vehicles.Length - 1 || index == vehicles.Length - 2) {
                                vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().canTurn = true ;

                                vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().isAbleToChangeLane = true ;

                                Lane1VehiclesController.isInstantiateChangingLaneVehicle = false;
                            }
                        }

                        vehicles[index].transform.rotation = Quaternion.identity;

                        Vector3 spawnPosition = new Vector3 (Random.Range (11f, 16.4f), vehicles[index].transform.position.y, spawnValues.z);

                        // The turn and lane-change flags were set on the prefab itself, so this
                        // clone inherits them.
                        GameObject vehicle = Instantiate (vehicles[index], spawnPosition, Quaternion.identity) as GameObject;

                        vehicle.transform.parent = gameObject.transform;

                        // The prefab's flags are reset after cloning so later copies of the same
                        // prefab do not turn unless a new request arrives.
                        if (index == vehicles.Length - 1 || index == vehicles.Length - 2) {
                            vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().canTurn = false ;

                            vehicles[index].transform.GetComponent<AutoControlVehicleInTraffic>().isAbleToChangeLane = false ;
                        }
                    }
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

                // Unlike SpawnWaves, this loop waits while the game is paused but ignores the
                // brake.
                if (!MyCarController.isCarCollidedBySides && !GameController.isPaused && gameObject.transform.childCount <= maxAllowedVehicleOnLane && isInstantiateVehicle) {
                    if (GameController.isTwoWayMode && GameController.isDriveInLeft) {
                        int temp = Random.Range (0, vehicles.Length);

                        while (temp == index2 && vehicles.Length > 1) {
                            temp = Random.Range (0, vehicles.Length);
                        }

                        index2 = temp;

                        Vector3 spawnPosition = new Vector3 (Random.Range (11f, 16.4f), vehicles[index2].transform.position.y, spawnValues.z);

                        GameObject vehicle = Instantiate (vehicles[index2], spawnPosition, Quaternion.Euler (0, 180, 0)) as GameObject;

                        vehicle.transform.parent = gameObject.transform;

                        vehicles[index2].transform.rotation = Quaternion.identity;
                    }
                }

                // The wait is 1 s, and spawning reopens, when the lane is empty; otherwise it is 2
                // s. The yield below uses this value before LateUpdate overwrites it.
                if (gameObject.transform.childCount == 0) {
                    isInstantiateVehicle = true;
                    spawnWait = 1f;
                } else if (gameObject.transform.childCount > 0) {
                    spawnWait = 2f;
                }

                yield return new WaitForSeconds (spawnWait);
            }

            yield return new WaitForSeconds (waveWait);
        }
    }
}
