// Stand-in for NGUI's TweenScale, a plug-in tween: while enabled it eases the object's scale toward
// `to` when played forward, or toward `from` when played in reverse, over `duration` seconds.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public float duration = 1f;
    bool forward = true;

    public void PlayForward() => forward = true;
    public void PlayReverse() => forward = false;

    void Update()
    {
        Vector3 target = forward ? to : from;
        float step = (to - from).magnitude * Time.deltaTime / Mathf.Clamp(duration, 0.0001f, float.MaxValue);
        transform.localScale = Vector3.MoveTowards(transform.localScale, target, step);
    }
}
