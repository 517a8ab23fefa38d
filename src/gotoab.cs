/*
 * Opens the achievements screen through GoogleService when Achievements is called.
 */
using UnityEngine;
using GooglePlayGames;


public class gotoab : MonoBehaviour {

	void Start () {
	
	}


	public void Achievements()
	{
		GoogleService.ShowAchievement();

	
	}

}
