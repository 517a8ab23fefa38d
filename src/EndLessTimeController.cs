/*
 * Pages a horizontal scroll view one step at a time and scales the panel down while the view is
 * moving. Each frame Update launches wait2, which compares the scroll view's position at frame end
 * with the reference in pos. A zero pos means no reference is held, so the next Update records a
 * fresh one.
 */
using UnityEngine;
using System.Collections;

public class EndLessTimeController : MonoBehaviour {

    TweenScale tweenScale;
    bool isDragging;
    UIScrollBar bar;
    public UIScrollView sView;
    Vector3 pos;
	// Use this for initialization
	void Start () {
        bar = transform.FindChild("Control - Simple Horizontal Scroll Bar").GetComponent<UIScrollBar>();
        // One bar step per page in the scroll view.
        bar.numberOfSteps = transform.FindChild("Scroll View").childCount;
        tweenScale = GetComponent<TweenScale>();
        pos = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {

        if (DontDestroy.canTouch)
        {
            StartCoroutine(wait2());
            if (pos == Vector3.zero)
            {
                pos = sView.transform.localPosition;
            }
            // Plays the scale tween backwards while dragging, and forwards again only once the
            // mouse button is up.
            if (isDragging)
            {
                tweenScale.PlayReverse();
            }

            else if (!Input.GetKey(KeyCode.Mouse0))
            {
                tweenScale.PlayForward();
            }
        }
	}

    public void PreviousTap()
    {
        if (DontDestroy.canTouch)
        {
            // Step size is 1/(steps−1): with 5 pages each tap moves the bar by 0.25.
            bar.value = bar.value -(1f/(bar.numberOfSteps -1));
        }
    }

    public void NextTap()
    {
        if (DontDestroy.canTouch)
        {
            bar.value = bar.value +(1f/(bar.numberOfSteps -1));
        }
    }
    public int Way()
    {
        // Rounds the bar value to the index of the nearest step, one step per page.
        return (int)(bar.value *(bar.numberOfSteps -1) +0.5f);
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);
        if (Mathf.Abs(pos.x - Input.mousePosition.x) > 0.2f)
        {
            print("dragging");
            pos = Vector3.zero;
            isDragging = true;
        }
    }

    IEnumerator wait2()
    {
        yield return new WaitForEndOfFrame();
        // Movement since the reference marks dragging and clears pos, so the next frame measures
        // from the new spot.
        if (sView.transform.localPosition != pos )
        {
            isDragging = true;
            pos = Vector3.zero;
        }
        else
        {
            isDragging = false;
        }
    }
}
