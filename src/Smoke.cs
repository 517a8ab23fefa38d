using UnityEngine;

public class Smoke : MonoBehaviour {

	public float engineRevs;
	public float exhaustRate;
	
	ParticleSystem exhaust;
	
	// Use this for initialization
	void Start () {
		print(" " + transform.name);
        exhaust = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Emission scales with revs times rate. Either one at zero stops the smoke.
		exhaust.emissionRate = engineRevs * exhaustRate;
	}
}
