/*
 * Keeps a single audio object across scene loads and holds static settings flags. Start reads the
 * saved music and sound choices, builds a looping AudioSource and fades the music in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DontDestroy : MonoBehaviour
{
	public static bool _created = false;
	AudioClip bgMusic;
	public static bool _bgMusicPlay;
	public static bool _gameSoundPlay;
	public static bool canTouch;
	public static AudioSource audioS;
	public static AudioClip buttonSound;
	public static bool isTimeTrial;
	public static int playerCarIndex;

	private void Awake ()
	{
		canTouch = false;
		// Copies made by a later scene load destroy themselves, but Destroy waits until the end of
		// the frame, so the Resources load below still runs for them.
		if (!_created) {
			DontDestroyOnLoad (gameObject);
			_created = true;
		} else {
			Destroy (gameObject);
		}
		bgMusic = Resources.Load ("sounds/mainpagemusic", typeof(AudioClip)) as AudioClip;
	}

	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;//to stop screen lock

		// A missing key reads as 0, so music and sound stay off until a positive value is saved.
		_bgMusicPlay = PlayerPrefs.GetInt ("MusicCount") > 0 ? true : false;
		_gameSoundPlay = PlayerPrefs.GetInt ("SoundCount") > 0 ? true : false;
		gameObject.AddComponent<AudioSource> ();
		audioS = gameObject.GetComponent<AudioSource> ();
		audioS.volume = 0f;
		audioS.clip = bgMusic;
		audioS.loop = true;
		if (_bgMusicPlay) {
			StartCoroutine (PlayBg ());
			audioS.Play ();	
		}

		if (!_gameSoundPlay) {
			buttonSound = null;
		}
	}

	IEnumerator PlayBg ()
	{
		yield return new WaitForSeconds (0.2f);
		// Each pass adds 0.1 after 0.2 s and schedules itself again, so volume reaches 1 after
		// about ten steps.
		if (audioS.volume < 1.0f) {
			audioS.volume += 0.1f;
			StartCoroutine (PlayBg ());
		}
	}

	public static void PlayBGMusic ()
	{
		audioS.volume = 1.0f;
		audioS.Play ();
	
	}

	public static void PauseBGMusic ()
	{
		audioS.Pause ();
	}
}
