/*
 * Runs a settings screen with four on/off switches stored as 0/1 ints in PlayerPrefs under
 * "MusicCount", "SoundCount", "Driving" and "Accelero". Awake writes defaults on first run, and
 * Start reads the preferences into bools, sets each knob's target x and styles each switch through
 * Button. Update eases every knob toward its target each frame. ButtonTap_0 to ButtonTap_3 flip
 * one switch, restyle it and store the preference. Child n of this transform is switch n; its
 * child 1 is the label and its child 2 the sliding knob.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour
{	
	bool _button0, _button1, _button2, _button3;
	Vector3 v0, v1, v2, v3;
	Vector3 pos0, pos1, pos2, pos3;

	void Awake()
	{
		// The tilt switch is set up on the first load only, so a later choice is kept; without an
		// accelerometer it is turned off and locked on every load.
		if(PlayerPrefs.GetInt("FirstTime2") != 9 || !SystemInfo.supportsAccelerometer)
		{
			PlayerPrefs.SetInt("FirstTime2", 9);
			if (!SystemInfo.supportsAccelerometer)
			{
				// Disabling child 3's collider stops taps on the tilt switch.
				transform.GetChild(3).GetComponent<Collider>().enabled=false;
				PlayerPrefs.SetInt("Accelero", 0);
			}
			else
			   PlayerPrefs.SetInt("Accelero", 1);
		}

		// "FirstTime" gates one-time defaults of music and sound on and Driving off; the value 9
		// marks them as written.
		if(PlayerPrefs.GetInt("FirstTime") != 9)
		{
			PlayerPrefs.SetInt("MusicCount", 1);
			PlayerPrefs.SetInt("SoundCount" , 1);
			PlayerPrefs.SetInt("Driving" , 0);
			PlayerPrefs.SetInt("FirstTime", 9);
			if (!SystemInfo.supportsAccelerometer)
			{
				transform.GetChild(3).GetComponent<Collider>().enabled=false;
			}
			else
			   PlayerPrefs.SetInt("Accelero", 1);
		}
	}

	void Start ()
	{
		// Any positive stored value counts as on; a missing key reads 0, which counts as off.
		_button0 = PlayerPrefs.GetInt("MusicCount") > 0 ? true : false;
		_button1 = PlayerPrefs.GetInt("SoundCount") > 0 ? true : false;
		_button2 = PlayerPrefs.GetInt("Driving") > 0 ? true : false;
		_button3 = PlayerPrefs.GetInt("Accelero") > 0 ? true : false;

		// On puts the knob at local x = +42 and off at -42.
		pos0 = _button0 ? Vector3.right * 42 : Vector3.left * 42;
		pos1 = _button1 ? Vector3.right * 42 : Vector3.left * 42;
		pos2 = _button2 ? Vector3.right * 42 : Vector3.left * 42;
		pos3 = _button3 ? Vector3.right * 42 : Vector3.left * 42;

		Button (0, _button0);
		Button (1, _button1);
		Button (2, _button2);
		Button (3, _button3);
	}

	void Update ()
	{
		// v0 to v3 carry each knob's SmoothDamp velocity between frames, so each knob needs its
		// own; a 0.05 s smooth time moves a knob most of the way within a few frames.
		transform.GetChild(0).GetChild(2).transform.localPosition = Vector3.SmoothDamp(transform.GetChild(0).GetChild(2).transform.localPosition, pos0, ref v0, 0.05f);
		transform.GetChild(1).GetChild(2).transform.localPosition = Vector3.SmoothDamp(transform.GetChild(1).GetChild(2).transform.localPosition, pos1, ref v1, 0.05f);
		transform.GetChild(2).GetChild(2).transform.localPosition = Vector3.SmoothDamp(transform.GetChild(2).GetChild(2).transform.localPosition, pos2, ref v2, 0.05f);
		transform.GetChild(3).GetChild(2).transform.localPosition = Vector3.SmoothDamp(transform.GetChild(3).GetChild(2).transform.localPosition, pos3, ref v3, 0.05f);
	}

	public void ButtonTap_0()
	{
		_button0 = !_button0;
		pos0 = _button0 ? Vector3.right * 42 : Vector3.left * 42;
		Button(0, _button0);

		if (_button0) {
			PlayerPrefs.SetInt ("MusicCount", 1);
		} else {
			PlayerPrefs.SetInt ("MusicCount", 0);
			// Only turning music off acts on playback here; turning it on just stores the
			// preference.
			DontDestroy.PauseBGMusic();
		}
	}

	public void ButtonTap_1()
	{
		_button1 = !_button1;
		pos1 = _button1 ? Vector3.right * 42 : Vector3.left * 42;
		Button(1, _button1);

		if (_button1) {
			PlayerPrefs.SetInt ("SoundCount", 1);
			// _gameSoundPlay carries the sound setting to DontDestroy for the running session.
			DontDestroy._gameSoundPlay=true;
			Debug.Log("Button S on");
		} 
		else 
		{
			PlayerPrefs.SetInt ("SoundCount", 0);
			DontDestroy._gameSoundPlay=false;
			Debug.Log("Button S off");
		}


	}
	
	public void ButtonTap_2()
	{
		_button2 = !_button2;
		pos2 = _button2 ? Vector3.right * 42 : Vector3.left * 42;
		Button(2, _button2);

		if (_button2) 
		{
			PlayerPrefs.SetInt ("Driving", 1);
		} 
		else 
		{
			PlayerPrefs.SetInt ("Driving" ,0);
		}

	}

	public void ButtonTap_3()
	{
		_button3 = !_button3;
		pos3 = _button3 ? Vector3.right * 42 : Vector3.left * 42;
		Button(3, _button3);

		if (_button3) {
			// Only stored here; AccelerometerInput reads "Accelero" every frame and switches the
			// control mode from it.
			PlayerPrefs.SetInt ("Accelero", 1);
		} else {
			PlayerPrefs.SetInt ("Accelero" ,0);
		}
	}

	public void ButtonTap_4()
	{
		// Loads the previous build index, e.g. from 3 to 2, after turning the background music
		// source back on.
		DontDestroy.audioS.enabled=true;
		Application.LoadLevel(Application.loadedLevel - 1);
	}

	/// <summary>
	/// On gives the Bg_On sprite and a left-aligned label, the side opposite the knob at +42; off
	/// mirrors this with Bg_Off and right alignment.
	/// </summary>
	void Button (int ch, bool con)
	{
		if(con)
		{
			transform.GetChild(ch).GetComponent<UIButton>().hoverSprite = "Bg_On";
			transform.GetChild(ch).GetComponent<UIButton>().normalSprite = "Bg_On";
			transform.GetChild(ch).GetChild(1).GetComponent<UILabel>().text = "On";
			transform.GetChild(ch).GetChild(1).GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
		}
		else
		{
			transform.GetChild(ch).GetComponent<UIButton>().hoverSprite = "Bg_Off";
			transform.GetChild(ch).GetComponent<UIButton>().normalSprite = "Bg_Off";
			transform.GetChild(ch).GetChild(1).GetComponent<UILabel>().text = "Off";
			transform.GetChild(ch).GetChild(1).GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;
		}
	}

	public void Back()
	{
		// Clears GameController's pause flag before loading the previous build index.
		GameController.isPaused=false;
		Application.LoadLevel(Application.loadedLevel - 1);
	}
}
