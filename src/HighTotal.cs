/*
 * Deactivates its own game object when StopAnimation is called; Start and Update do nothing.
 */
using UnityEngine;

public class HighTotal : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
	public void StopAnimation()
	{
		gameObject.SetActive (false);
	}
}
