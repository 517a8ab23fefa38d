/*
 * Places this object once at start at a main-camera viewport point: centred horizontally, 0.649
 * up, 13 units deep.
 */
using UnityEngine;

public class AdjustBrakePostion : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Vector3 v3Viewpoint = new Vector3 (0.50f, 0.649f, 13f);
        Vector3 position = Camera.main.ViewportToWorldPoint (v3Viewpoint);
        transform.position = position;
    }
}
