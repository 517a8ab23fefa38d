/*
 * Slides this object in from the left, holds it for just over four seconds, then slides it out to
 * the right; while paused it is parked out of view.
 */
using UnityEngine;

public class AdjustYourObject : MonoBehaviour {

	public Camera nguiCam;
	public Vector3 objPosInViewPort;

	private bool isStopNow;
	float time;

	void Start () {
		isStopNow = false;
		time =0;
		transform.position = nguiCam.ViewportToWorldPoint(objPosInViewPort);
	}
	
	// Update is called once per frame
	void Update () {
		if (GameController.isPaused ==false) {

			// While left of local x 0, it moves 1000 units per second; crossing 0 starts the hold.
			if (transform.localPosition.x<0&&isStopNow==false) {
				transform.localPosition += new Vector3 (1000 * Time.deltaTime, 0, 0);
				if (transform.localPosition.x >= 0) {
					isStopNow = true;
				}
			} else if (transform.localPosition.x < 1000 && isStopNow == false && time >= 2) {

				// Only reachable after the hold has run, since time is never reset; with 0.02 s
				// frames this adds 20 units until x reaches 1000.
				transform.localPosition += new Vector3 (1000 * Time.deltaTime, 0, 0);

			} else if (isStopNow == true) {
				time += Time.deltaTime;
			}
			if (time > 4) {
				isStopNow = false;

			}
		} else {

			// Viewport x 1.5 is past the right edge of the view.
			if (transform.position != nguiCam.ViewportToWorldPoint(new Vector3 (1.5f, 0.92f, 1f))) {
				transform.position = nguiCam.ViewportToWorldPoint(new Vector3 (1.5f, 0.92f, 1f));
	
			}

		}
	}

}
