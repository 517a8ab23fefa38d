/*
 * Home-screen helpers that fire header and button animation triggers, enable global touch and show
 * or hide a container.
 */
using UnityEngine;

public class HomePageAnimController : MonoBehaviour {

    public GameObject header;
    public GameObject exit;
    public GameObject play;
    public GameObject container;
    Animator headerAnimator;
    Animator exitAnimator;
    Animator playAnimator;
	// Use this for initialization
	void Start () {

        // Only the object named RightShuter caches the three animators; StartHeaderAnim relies on
        // this cache, and on other objects the fields stay null.
        if (transform.name == "RightShuter")
        {
            headerAnimator = header.GetComponent<Animator>();
            exitAnimator = exit.GetComponent<Animator>();
            playAnimator = play.GetComponent<Animator>();
        }
	}
	
	public void StartHeaderAnim()
    {
        headerAnimator.SetTrigger("PlayHeaderAnim");
        exitAnimator.SetTrigger("PlayExitButtonAnim");
        playAnimator.SetTrigger("PlayPlayButtonAnim");
    }

    public void EnableTouch()
    {
        // Opens input for the scripts that check DontDestroy.canTouch.
        DontDestroy.canTouch = true;
    }
    public void DiableContainer()
    {
        container.SetActive(false);
    }

    public void EnableContainer()
    {
        container.SetActive(true);
    }
}
