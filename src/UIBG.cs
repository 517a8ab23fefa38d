using UnityEngine;

public class UIBG : MonoBehaviour
{
    private UIScrollBar bar;
    private UIScrollBar b;

    void Start()
    {
        // Child names must match the scene hierarchy exactly.
        bar = transform.FindChild("Container").FindChild("Control - Simple Horizontal Scroll Bar").GetComponent<UIScrollBar>();
        // One scroll-bar step per route in the scroll view.
        bar.numberOfSteps = transform.FindChild("Container").FindChild("Scroll View").childCount;
    }

    void Update()
    {
    }

    public void PreviousTap()
    {
        if (DontDestroy.canTouch)
        {
            // One step is 1/(steps-1) of the bar. With 3 routes that is 0.5; a single route
            // divides by zero.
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

    public int Way()
    {
        // Rounds the bar value to an index. It gives 0 below 0.8 and 1 from 0.8 up, so only two
        // routes can be told apart.
        return (int)(bar.value + 0.2f);
    }
}
