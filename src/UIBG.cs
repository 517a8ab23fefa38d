/*
 * Drives a stepped horizontal scroll bar that has one step per child of the scroll view. Previous
 * and next taps move it by one step while DontDestroy.canTouch is set, and Way reports the
 * selected step index.
 */
using UnityEngine;

public class UIBG : MonoBehaviour
{
    private UIScrollBar bar;
    private UIScrollBar b;

    void Start()
    {
        bar = transform.FindChild("Container").FindChild("Control - Simple Horizontal Scroll Bar").GetComponent<UIScrollBar>();
        bar.numberOfSteps = transform.FindChild("Container").FindChild("Scroll View").childCount;
    }

    void Update()
    {
    }

    public void PreviousTap()
    {
        if (DontDestroy.canTouch)
        {
            // One step is 1/(steps - 1) of the bar's 0..1 range; with 4 children that is 1/3.
            bar.value = bar.value - (1f / (bar.numberOfSteps - 1));
        }
    }

    public void NextTap()
    {
        if (DontDestroy.canTouch)
        {
            bar.value = bar.value + (1f / (bar.numberOfSteps - 1));
        }
    }

    /// <summary>
    /// For example, with 4 steps a value of 0.66 gives 0.66 * 3 + 0.5 = 2.48, which truncates to
    /// index 2.
    /// </summary>
    public int Way()
    {
        // Rounds the bar value to the index of the nearest step, one step per route.
        return (int)(bar.value * (bar.numberOfSteps - 1) + 0.5f);
    }
}
