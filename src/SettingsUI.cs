using UnityEngine;
using UnityEngine.SocialPlatforms;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class SettingsUI : MonoBehaviour
{
    Vector3 v0;
    Vector3 v1;
    Vector3 v2;
    Vector3 v3;

    Vector3 pos0;
    Vector3 pos1;
    Vector3 pos2;
    Vector3 pos3;

    bool _button0;
    bool _button1;
    bool _button2;
    bool _button3;

    
	void Awake ()
    {
        if (SystemInfo.supportsAccelerometer == false)
        {
            transform.GetChild(2).GetChild(0).GetComponent<Collider>().enabled = false;
            PlayerPrefs.SetInt("Accelero", 0);
        }

        if (PlayerPrefs.GetInt("FirstTime") != 9)
        {
            PlayerPrefs.SetInt("MusicCount", 1);
            PlayerPrefs.SetInt("SoundCount", 1);
            PlayerPrefs.SetInt("Driving", 0);
            PlayerPrefs.SetInt("TimeTrial", 0);
            PlayerPrefs.SetInt("FirstTime", 9);
        }
	}
#region Load Settings
	void Start ()
    {
        _button0 = (PlayerPrefs.GetInt("MusicCount") > 0) ? true : false;
        _button1 = (PlayerPrefs.GetInt("SoundCount") > 0) ? true : false;
        _button2 = (PlayerPrefs.GetInt("Accelero") > 0) ? true : false;
        _button3 = (PlayerPrefs.GetInt("Driving") > 0) ? true : false;

        pos0 = _button0 ? Vector3.right * (-62.0f) : Vector3.left * 134f;
        pos1 = _button1 ? Vector3.right * (-62.39f) : Vector3.left * 135f;
        pos2 = (_button2 ? Vector3.right : Vector3.left) * (42f);
        pos3 = _button3 ? Vector3.right * (-192.43f) : Vector3.left * 261.9f;

        Button(0, _button0);
        Button(1, _button1);
        Button(2, _button2);
        Button(3, _button3);
	}
#endregion

	void Update ()
    {
        transform.GetChild(0).GetChild(1).transform.localPosition = Vector3.SmoothDamp(transform.GetChild(0).GetChild(1).transform.localPosition, pos0, ref v0, 0.05f);
        transform.GetChild(1).GetChild(1).transform.localPosition = Vector3.SmoothDamp(transform.GetChild(1).GetChild(1).transform.localPosition, pos1, ref v1, 0.05f);
        transform.GetChild(2).GetChild(1).transform.localPosition = Vector3.SmoothDamp(transform.GetChild(2).GetChild(1).transform.localPosition, pos2, ref v2, 0.05f);
        transform.GetChild(3).GetChild(1).transform.localPosition = Vector3.SmoothDamp(transform.GetChild(3).GetChild(1).transform.localPosition, pos3, ref v3, 0.05f);

    }

    public void ButtonTap_0 ()
	{
		_button0 = !_button0;
        pos0 = _button0 ? Vector3.right * (-62.0f) : Vector3.left * 134f;
        Button(0, _button0);

        if (_button0)
        {
            PlayerPrefs.SetInt("MusicCount", 1);
            DontDestroy.audioS.Stop();
            DontDestroy.audioS.Play();
        }
        else
        {
            PlayerPrefs.SetInt("MusicCount", 0);
            DontDestroy.PauseBGMusic();
        }
	}
	
	public void ButtonTap_1 ()
	{
		_button1 = !_button1;
        pos1 = _button1 ? Vector3.right * (-62.39999f) : Vector3.left * 135f;
        Button(1, _button1);

        if (_button1)
        {
           PlayerPrefs.SetInt("SoundCount", 1);
           DontDestroy._gameSoundPlay = true;
           Debug.Log("Button S on");
        }
        else
        {
            PlayerPrefs.SetInt("SoundCount", 0);
            DontDestroy._gameSoundPlay = false;
            Debug.Log("Button S off");
        }
	}
	
	public void ButtonTap_2 ()
	{
		_button2 = !_button2;
        pos2 = (_button2 ? Vector3.right : Vector3.left) * (42);
        Button(2, _button2);

        if (_button2)
        {
            PlayerPrefs.SetInt("Accelero", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Accelero", 0);
        }
    }

    public void ButtonTap_3()
    {
        _button3 = !_button3;
        pos3 = _button3 ? Vector3.right * (-192.43f) : Vector3.left * 261.9f;
        Button(3, _button3);

        if(_button3)
        {
            PlayerPrefs.SetInt("Driving", 1);
        }else
        {
            PlayerPrefs.SetInt("Driving", 0);
        }
    }

    void Button(int ch, bool con)
    {
         if (con)
        {
            transform.GetChild(ch).GetChild(0).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(ch).GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(ch).GetChild(0).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(ch).GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
    }

    public void ButtonTap_MusicOnGamePlay()
    {
        _button0 = !_button0;
        pos0 = _button0 ? Vector3.right * (-62.0f) : Vector3.left * 134f;
        Button(0, _button0);

        if (_button0)
        {
            PlayerPrefs.SetInt("MusicCount", 1);
            if (!GameController.isPaused)
            {
                DontDestroy.audioS.Stop();
                DontDestroy.audioS.Play();
            }
        }
        else
        {
            PlayerPrefs.SetInt("MusicCount", 0);
            DontDestroy.PauseBGMusic();
        }

    }


    public void Back ()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }
}
