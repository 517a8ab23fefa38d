// Stand-in for NGUI's UIScrollBar and UIScrollView, plug-in widgets. The bar's value stays within
// 0 to 1 and, with more than one step, snaps to the nearest step.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float current;
    public int numberOfSteps;

    public float value
    {
        get => current;
        set
        {
            float v = Mathf.Clamp01(value);
            current = numberOfSteps > 1 ? Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1) : v;
        }
    }
}

public class UIScrollView : MonoBehaviour { }
