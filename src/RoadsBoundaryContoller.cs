/*
 * Keeps this object's z at the fixed distance from the camera captured in Start, leaving x and y
 * unchanged; LateUpdate applies it after the frame's other movement.
 */
using UnityEngine;

public class RoadsBoundaryContoller : MonoBehaviour
{
    private float offset;
    #pragma warning disable 0649
    public GameObject cam;
	// Use this for initialization
	void Start ()
    {
        offset = this.gameObject.GetComponent<Transform>().position.z - cam.transform.position.z;
    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        Vector3 newPos = new Vector3(this.transform.position.x, this.transform.position.y, cam.transform.position.z+offset);
        this.GetComponent<Transform>().position = newPos;
    }
}
