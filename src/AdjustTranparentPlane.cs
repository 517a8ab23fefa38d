/*
 * At start, centres this object in the main camera's view, 3 units in front of it.
 */
using UnityEngine;

public class AdjustTranparentPlane : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Vector3 v3Viewpoint = new Vector3 (0.5f, 0.5f, 3f);
        Vector3 position = Camera.main.ViewportToWorldPoint (v3Viewpoint);
        transform.position = position;
    }
}
