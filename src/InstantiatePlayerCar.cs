/*
 * Awake spawns the player car prefab chosen by DontDestroy.playerCarIndex at the prefab's own
 * position, keeping the index in a static field.
 */
using UnityEngine;

public class InstantiatePlayerCar : MonoBehaviour {

    public GameObject[] playerCars;
    public static int index;
	// Use this for initialization
	void Awake () {

        index = DontDestroy.playerCarIndex;
        Instantiate(playerCars[index], playerCars[index].transform.position, Quaternion.identity);
	}
	
}
