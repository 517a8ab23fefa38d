/*
 * At start, moves this object near the main camera's bottom-left corner, 10 units in front.
 */
using UnityEngine;

public class AdjustSpriteLeft : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Vector3 v3Viewpoint = new Vector3 (0.07f, 0.070f, 10.0f);
        Vector3 position = Camera.main.ViewportToWorldPoint (v3Viewpoint);
        transform.position = position;
    }
}
