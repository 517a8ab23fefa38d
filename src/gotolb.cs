/*
 * Opens a leaderboard screen through GoogleService when OnLeaderBoardClick is called, then prints
 * a console message.
 */
using UnityEngine;
using GooglePlayGames;

public class gotolb : MonoBehaviour {

	void Start () {
	
	}

	public void OnLeaderBoardClick()
	{
		GoogleService.ShowLeaderBoard("YOUR_LEADERBOARD_ID");

		print ("111");
	}
}
