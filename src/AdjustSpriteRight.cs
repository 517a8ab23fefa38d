/*
 * At start, moves this object near the main camera's bottom-right corner at (0.93, 0.07), 10 units
 * deep.
 */
using UnityEngine;

public class AdjustSpriteRight : MonoBehaviour
{

    Vector3 v3ViewPort;

    // Use this for initialization
    void Start()
    {
        v3ViewPort.Set (0.93f, 0.07f, 10);
        Vector3 position = Camera.main.ViewportToWorldPoint (v3ViewPort);
        transform.position = position;
    }
}
