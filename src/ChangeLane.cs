using UnityEngine;

public class ChangeLane : MonoBehaviour
{
	public GameObject lane1;
	public GameObject lane2;
	public GameObject lane3;
	public GameObject lane4;

	//crate Boundary for all cars in Manual Traffic
	bool noVehicleCanTurn;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		//all lanes loop
		noVehicleCanTurn = true;
		// Iterates the direct children of this object, which are the lanes.
		foreach (Transform lane in transform) {
			
			//only find in specific lanes not vehicle generation point
			if (lane.transform.tag != "VehiclesGenerationPoint") {
				// Every car under a lane must carry AutoControlVehicleInTraffic, or the lookups
				// below throw.
				foreach (Transform manualCar in lane.transform) {
					//when no vehicle is in tunrning process, trigger instantiate changing vehicle
					if (manualCar.GetComponent<AutoControlVehicleInTraffic> ().canTurn == true) {
						// Any single car that can still turn blocks spawning another lane-changing
						// car this frame.
						noVehicleCanTurn = false;
					}
					//chang cars into correspond lanes if they reach boundaries
					if ((manualCar.GetComponent<Transform> ().position.x >= manualCar.GetComponent<AutoControlVehicleInTraffic> ().lane1Boundary.xMin) && (manualCar.GetComponent<Transform> ().position.x <= manualCar.GetComponent<AutoControlVehicleInTraffic> ().lane1Boundary.xMax)) {
						// The checks run for lanes 1 to 4 with no else. Where boundaries overlap,
						// the last matching lane becomes the parent.
						manualCar.transform.parent = lane1.transform;
					}
				
					if ((manualCar.GetComponent<Transform> ().position.x >= manualCar.GetComponent<AutoControlVehicleInTraffic> ().lane2Boundary.xMin) && (manualCar.GetComponent<Transform> ().position.x <= manualCar.GetComponent<AutoControlVehicleInTraffic> ().lane2Boundary.xMax)) {
						manualCar.transform.parent = lane2.transform;
					}
				
					if ((manualCar.GetComponent<Transform> ().position.x >= manualCar.GetComponent<AutoControlVehicleInTraffic> ().lane3Boundary.xMin) && (manualCar.GetComponent<Transform> ().position.x <= manualCar.GetComponent<AutoControlVehicleInTraffic> ().lane3Boundary.xMax)) {
						manualCar.transform.parent = lane3.transform;
					}
				
					if ((manualCar.GetComponent<Transform> ().position.x >= manualCar.GetComponent<AutoControlVehicleInTraffic> ().lane4Boundary.xMin) && (manualCar.GetComponent<Transform> ().position.x <= manualCar.GetComponent<AutoControlVehicleInTraffic> ().lane4Boundary.xMax)) {
						manualCar.transform.parent = lane4.transform;
					}
				}
			}
		}
		//if no car is turning, allow instantiating a new lane-changing car
		if (noVehicleCanTurn == true) {
			// This flag is only set true here. Because noVehicleCanTurn resets every frame, it
			// waits until no car anywhere can turn.
			Lane1VehiclesController.isInstantiateChangingLaneVehicle = true;
		}
	}
}
