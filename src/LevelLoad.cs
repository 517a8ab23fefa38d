/*
 * Hides the star and text objects and starts loading the next scene in build order asynchronously.
 * While that load is pending, OnGUI covers the whole screen with a Loading button.
 */
using UnityEngine;

public class LevelLoad : MonoBehaviour
{
	public string LevelName;
	AsyncOperation ao;
	public GUIStyle myStyle;
	public GameObject star;
	public GameObject text;
	public Font myFont;
	public Color myColor;

	void Start()
	{
		Application.targetFrameRate = 15;
		myStyle = new GUIStyle();

	}
	
	void Update() 
	{ 
		
	}

	public void Level2Load()
	{
		star.SetActive (false);
		text.SetActive (false);
		ao = Application.LoadLevelAsync(Application.loadedLevel+1);
	}
	
	void OnGUI() 
	{
		myStyle.font = myFont;
		GUI.skin.button.font = myFont;
		// Font size scales with screen width; for example, 1080 pixels gives 108.
		GUI.skin.button.fontSize = Screen.width / 10;
		// ao stays null until Level2Load runs.
		if (ao != null) 
		{ 
			GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "Loading...");
		}
	}
}
