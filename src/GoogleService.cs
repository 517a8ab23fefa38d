/*
 * Wraps the Unity Social API and the Play Games platform instance in static calls for scores,
 * achievements and their built-in screens. Each reporting call passes a callback that writes a
 * success or failure message into one of four static status strings. vGPGS_LoginScript draws those
 * strings on screen when its debug flag is on. The callbacks run only when the platform answers,
 * so each string keeps its previous value until then. DebugRefresh puts all four back to "Not
 * Used".
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GoogleService : MonoBehaviour
{
    /// <summary>
    /// Holds the result text of the last score report; the next three fields do the same for their
    /// own calls.
    /// </summary>
    public static string _scoreSubmit = "Not Used";
    public static string _unlockAch = "Not Used";
    public static string _showlockedAch = "Not Used";
    public static string _incAch = "Not Used";

    public static void SubmitScore(long Score, string LeaderBoardID)
    {
        Social.ReportScore(Score, LeaderBoardID, success =>
        {
            if (success)
            {
                _scoreSubmit = "Score Submit Successful " + Score;
            }
            else
            {
                _scoreSubmit = "Score Submit UnSuccessful :ERROR:";
            }
        }
			);
    }

    public static void UnlockAchievement(string AchievementID)
    {
        // Progress 100 reports the achievement as fully complete.
        Social.ReportProgress(AchievementID, 100, success =>
        {
            if (success)
            {
                _unlockAch = "Achievement UnLock Successful";
            }

            else
            {
                _unlockAch = "Achievement UnLock UnSuccessful";
            }
        }
        );
    }

    public static void ShowLockedAchievement(string AchievementID)
    {
        // Reports 0 percent progress for the achievement instead of unlocking it.
        Social.ReportProgress(AchievementID, 0, success =>
        {
            if (success)
            {
                _showlockedAch = "Show Locked Achievement Successful";
            }

            else
            {
                _showlockedAch = "Show Locked Achievement UnSuccessful";
            }
        }
    	);
    }

    public static void IncrementalAchievement(int steps, string AchievementID)
    {
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(AchievementID, steps, success =>
            {
				if (success)
				{
					_incAch = "Incremental Achievement Successful. Steps: " + steps;
				}
				else
				{
					_incAch = "Incremental Achievement UnSuccessful :ERROR:";
				}
			}
       );
    }


    public static void ShowLeaderBoard(string LeaderBoardID)
    {

		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderBoardID);
	}


	public static void ShowAchievement()
	{
        Social.ShowAchievementsUI();
     }

    public static bool isConnected()
    {
        // Reads the flag that the login script's authentication callback sets.
        return vGPGS_LoginScript.isConnected;
    }

    public static void DebugRefresh()
    {
        _scoreSubmit = "Not Used";
        _unlockAch = "Not Used";
        _showlockedAch = "Not Used";
        _incAch = "Not Used";

    }
}
