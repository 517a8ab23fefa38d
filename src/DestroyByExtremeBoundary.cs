using UnityEngine;

public class DestroyByExtremeBoundary : MonoBehaviour
{
	public GameObject mycar;

	// Use this for initialization
	void Start ()
	{
	}

	//if a car is not in "Boundary" gameobject
	void OnTriggerExit (Collider other)
	{
		// Fires when a collider leaves this trigger. Only objects tagged Vehicle are removed.
		if (other.gameObject.tag == "Vehicle") {
			Destroy (other.gameObject);
		}
	}
}
