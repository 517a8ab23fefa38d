/*
 * Moves this vehicle sideways toward world x = 0 so that it crosses in front of the player, pacing
 * it to reach the middle about when the player's car reaches a point just ahead of it. Start hands
 * control away from VehicleController and hides the indicator children. Each unpaused Update
 * derives a per-frame step from the player's distance and speed, shifts the vehicle along x from
 * whichever side it is on, and spins the wheels to match.
 */
using UnityEngine;

public class CrossingVehicleController : MonoBehaviour
{
    private Vector3 point;
    private Vector3 point2;
    private float boxColliderBoundSizeX;
    /// <summary>
    /// When true, the vehicle holds its x position, and step is forced to 0 so the wheels stop
    /// turning.
    /// </summary>
    public bool isStopCrossingVehicle = false;

    void Start()
    {
        point = transform.parent.position;
        point.x = 0;
        GetComponent<VehicleController>().isCrossingVehicle = true;
        // VehicleController is switched off so that it does not also move the vehicle while this
        // script drives it.
        GetComponent<VehicleController>().enabled = false;

        foreach (Transform child in transform)
            if (child.transform.tag == "Indicator")
                child.gameObject.SetActive(false);
        foreach (Transform child in transform)
            if (child.transform.tag == "LeftIndicator")
                child.gameObject.SetActive(false);
        foreach (Transform child in transform)
            if (child.transform.tag == "RightIndicator")
                child.gameObject.SetActive(false);

        // The collider's world width on x serves as the stop margin around x = 0 and also as the
        // unit for placing the target point ahead.
        boxColliderBoundSizeX = GetComponent<Collider>().bounds.size.x;
    }

    void Update()
    {
        if (!GameController.isPaused)
        {
            point = transform.parent.position;
            point2 = point;
            point.x = 0;
            point2.x = 0;
            float playerSpeed, playerDistance, sideDistance;
            // The target sits three collider widths ahead of the parent in z, at x = 0; with a
            // width of 2 it is 6 units ahead.
            point.z = transform.parent.position.z + boxColliderBoundSizeX*3f;
            playerSpeed = MyCarController.current_speed;
            playerDistance = Vector3.Distance(MyCarController.currentCarPosition, point);
            sideDistance = Vector3.Distance(transform.position, point2);
            float timeToPoint = playerDistance / playerSpeed;
            // step works out to sideDistance * speed / playerDistance; for example, a player 30
            // units away at 1.5 per frame arrives in 20 frames, so a 4-unit side gap gives 0.2 per
            // frame. At zero player speed, timeToPoint is infinite and step becomes 0.
            float step = sideDistance / timeToPoint;
            // The vehicle keeps moving inward from either side until it is within one collider
            // width of x = 0.
            if (transform.position.x > boxColliderBoundSizeX && isStopCrossingVehicle == false)
            {
                transform.position = new Vector3(transform.position.x - step, transform.position.y, transform.position.z);
            }
            else
            {
                if (transform.position.x < -boxColliderBoundSizeX && isStopCrossingVehicle == false)
                {
                    transform.position = new Vector3(transform.position.x + step, transform.position.y, transform.position.z);
                }
                else
                {
                    step = 0;
                }
            }
            foreach (Transform child in transform)
            {
                if (child.transform.tag == "Wheel")
                {
                    if (transform.position.x > boxColliderBoundSizeX)
                    {
                        // Wheel spin is four times the step, with the sign flipped per side so
                        // that the wheels roll in the direction of travel.
                        child.GetComponent<Transform>().Rotate(step * 4, 0, 0);
                    }
                }
                if (child.transform.tag == "Wheel")
                {
                    if (transform.position.x < -boxColliderBoundSizeX)
                    {
                        child.GetComponent<Transform>().Rotate(-step*4, 0, 0);
                    }
                }
            }
        }
    }
}
