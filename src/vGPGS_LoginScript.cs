/*
 * Keeps a single login object alive across scene loads and signs the player in to Play Games once
 * per app run. It stores the result in the static isConnected, which GoogleService reads. With
 * DebugPlayServices ticked, OnGUI stacks the login status and GoogleService's four result strings
 * near the bottom of the screen.
 */
using UnityEngine; 
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
public class vGPGS_LoginScript : MonoBehaviour {

	public bool DebugPlayServices;
	public static vGPGS_LoginScript Instance;
	public static bool _debug = false;
	public static bool isConnected = false;
	static string logName;
	public static bool startAuth = true;

	void Awake()
	{

		// A second copy, for example from a reloaded scene, removes itself so that Instance keeps
		// the first object.
		if(Instance){
			DestroyImmediate(this.gameObject);
		}

		else{
			DontDestroyOnLoad(this.gameObject);
			Instance = this;
		}
	}

	void Start () {

		// The static startAuth stops later Start calls from activating or authenticating again.
		if(startAuth){
			startAuth = false;
			PlayGamesPlatform.Activate();

			if(!Social.localUser.authenticated)
			{
				logName = "Authenticating";
				Social.localUser.Authenticate ((bool success) => {

					if(success){
						isConnected = success;
						logName = "LogIn Successful : " + Social.localUser.userName;
					}
					else
					{
						logName = "LogIn UnSuccessful";
						isConnected = success;
					}
				}
                );

		}
	}
}

	void Update () {
		_debug = DebugPlayServices;
	}


	void OnGUI()
	{
		if (_debug)
		{
			// Labels start at 75 percent of screen height and are spaced 5 percent apart; on a
			// 1920-pixel-high screen the first sits at y 1440.
			GUI.Label(new Rect(0.1f * Screen.width, 0.75f * Screen.height, 0.5f * Screen.width, 0.1f * Screen.height), logName);
			GUI.Label(new Rect(0.1f * Screen.width, 0.8f * Screen.height, 0.5f * Screen.width, 0.1f * Screen.height), GoogleService._scoreSubmit);
			GUI.Label(new Rect(0.1f * Screen.width, 0.85f * Screen.height, 0.5f * Screen.width, 0.1f * Screen.height), GoogleService._unlockAch);
			GUI.Label(new Rect(0.1f * Screen.width, 0.9f * Screen.height, 0.5f * Screen.width, 0.1f * Screen.height), GoogleService._showlockedAch);
			GUI.Label(new Rect(0.1f * Screen.width, 0.95f * Screen.height, 0.5f * Screen.width, 0.1f * Screen.height), GoogleService._incAch);
		}

	}

}
