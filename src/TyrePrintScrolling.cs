/*
 * Shows a tyre-mark when the player brakes at 80 km/h or more. It detaches the mark from its
 * parent so the mark stays on the road, then slides it back along z by half the player's speed
 * each frame. Once the mark passes z = -25, it reattaches, returns to its start position and
 * hides, ready for the next hard brake.
 */
using UnityEngine;

public class TyrePrintScrolling : MonoBehaviour
{
    private Renderer thisRenderer;
    private Vector3 startPosition;
    private float dx, dy, dz;
    private float zPos;
    private GameObject _parent;

    void Start()
    {
        thisRenderer = GetComponent<Renderer>();
        zPos = transform.localPosition.z;
        _parent = transform.parent.gameObject;
        startPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

        if (MyCarController.isBrakePressed &&  MyCarController.speed_kmph >= 80 && thisRenderer.enabled == false)
        {
            thisRenderer.enabled = true;
            // With no parent, localPosition is now the world position, so the slide below runs in
            // world z.
            transform.parent = null;
        }

        if (zPos > -25f && thisRenderer.enabled)
        {
            // At a speed of 2 the mark moves back 1 unit per frame; the -25 check uses the
            // previous frame's z, so one extra step can land past it.
            zPos = transform.localPosition.z - MyCarController.current_speed / 2f;
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, zPos);
        }
        else
        {
            if (thisRenderer.enabled)
            {
                transform.SetParent(_parent.transform);
                transform.localPosition = startPosition;
                zPos = transform.localPosition.z;
                thisRenderer.enabled = false;
            }
        }
    }
}
