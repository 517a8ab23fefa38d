/*
 * Drives a particle system from the car's shared static state. An object tagged Dust bursts
 * heavily and one tagged Fire emits a trickle while the brake is held at 80 km/h or more, or
 * during a gear-up; both stop otherwise.
 */
using UnityEngine;

public class DustController : MonoBehaviour
{
    ParticleSystem particleSystem;
    // Use this for initialization
    void Start()
    {
        particleSystem = GetComponent<ParticleSystem>();
        // Stopped at once so nothing plays until Update sees a trigger.
        particleSystem.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.tag == "Dust")
        {
            if ((MyCarController.isBrakePressed && MyCarController.speed_kmph >= 80) || (MyCarController.isGearUpNow && MyCarController.speed_kmph >= 0))
            {
                // Random.Range excludes its int maximum, so each frame emits 55 to 74 particles.
                particleSystem.Emit(Random.Range(55, 75));
            }
            else
            {
                particleSystem.Emit(0);
                particleSystem.Stop();
            }
        }
        if (transform.tag == "Fire")
        {
            if ((MyCarController.isGearUpNow && MyCarController.speed_kmph >= 0)|| ( MyCarController.speed_kmph >= 80 && MyCarController.isBrakePressed))
            {
                particleSystem.Emit(2);
            }
            else
            {
                particleSystem.Emit(0);
                particleSystem.Stop();
            }
        }

    }
}
