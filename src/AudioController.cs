/*
 * Stops this object's AudioSource while it plays with the brake pressed, and restarts it after 0.5
 * s whenever it is not playing.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
	AudioSource vehicleRunningAudio;
	void Start ()
	{
		vehicleRunningAudio = GetComponent<AudioSource>();
	}

	void Update ()
	{
		if (MyCarController.isBrakePressed && vehicleRunningAudio.isPlaying)
		{
			vehicleRunningAudio.Stop();
		}
		else if (!vehicleRunningAudio.isPlaying)
		{
			vehicleRunningAudio.PlayDelayed(0.5f);
		}
	}
}
