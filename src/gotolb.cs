using UnityEngine;
using GooglePlayGames;

public class gotolb : MonoBehaviour {

	void Start () {
	
	}

	/// <summary>
	/// Button handler that opens the leaderboard with this fixed ID.
	/// </summary>
	public void OnLeaderBoardClick()
	{
		GoogleService.ShowLeaderBoard("LEADERBOARD_ID_PLACEHOLDER");

		print ("111");
	}
}
