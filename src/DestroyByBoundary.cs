/*
 * Keeps this trigger at the camera's z every frame and destroys each "Vehicle" that leaves it. If
 * the vehicle could change lanes, it first raises the static Lane1VehiclesController flag, but
 * only if the flag is not already set.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
    public GameObject cam;

    void Start()
    {
    }

    void LateUpdate()
    {
        gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, cam.transform.position.z);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Vehicle")
        {
            // Every object tagged "Vehicle" needs an AutoControlVehicleInTraffic component for
            // this check.
            if (other.gameObject.transform.GetComponent<AutoControlVehicleInTraffic>().isAbleToChangeLane && Lane1VehiclesController.isInstantiateChangingLaneVehicle == false)
            {
                Lane1VehiclesController.isInstantiateChangingLaneVehicle = true;
            }
            Destroy(other.gameObject);
        }
    }
}
