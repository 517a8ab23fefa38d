/*
 * Shakes the camera by jittering its local rotation while the car is destroyed, and once when
 * MultiTouches.isRoadEndsHere is set, then restores the rotation recorded at Start.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour {
    public Camera cam;
    private float shake = 1f;
    private float shakeAmount = .4f;
    private float decreaseFactor = 3f;
    private Vector3 current_angle;
    public static bool isEndShaking;

    void Start() {
        current_angle = cam.transform.localEulerAngles;
    }

    void Update () {
        if ((shake > 0 && MyCarController.isDestroyPlayerCar) ||
            (MultiTouches.isRoadEndsHere && shake > 0 && !isEndShaking)) {
                // x jitters around the stored angle, but y and z jitter around zero.
                cam.transform.localEulerAngles = new Vector3(current_angle.x + Random.insideUnitSphere.x * shakeAmount, 
                                                                Random.insideUnitSphere.y * shakeAmount,
                                                                Random.insideUnitSphere.z * shakeAmount);
                // Starting at 1 and falling by three times the frame time, a shake lasts about a
                // third of a second.
                shake -= Time.deltaTime * decreaseFactor;
        }
        else if (shake < 0 && MyCarController.isDestroyPlayerCar){
            cam.transform.localEulerAngles = current_angle;
        }
        else if (!MyCarController.isDestroyPlayerCar && shake != 1) {
            shake = 1f;
            cam.transform.localEulerAngles = current_angle;

            // Setting isEndShaking here keeps the road-end shake from being repeated.
            if (MultiTouches.isRoadEndsHere && !isEndShaking) {
                isEndShaking = true;
            }
        }
    }
}
