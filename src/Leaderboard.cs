/*
 * Connects Google Play Games with analytics. Start activates the platform. ShowTheLeaderboard
 * signs in first when needed and then opens the leaderboard. PostNewScore reports the high score
 * only when it beats the last reported one.
 */
using UnityEngine;
using GooglePlayGames;


public class Leaderboard : MonoBehaviour {
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	public GoogleAnalyticsV3 googleAnalytics = null;
	
	private Controller c;
	/// <summary>
	/// Set only by a successful sign-in callback; until then PostNewScore does nothing.
	/// </summary>
	private bool isLogedIn = false;
	
	private void Start() {
		c = GetComponent<Controller>();
                
		PlayGamesPlatform.DebugLogEnabled = false;
		PlayGamesPlatform.Activate();
	}
	
	public void ShowTheLeaderboard() {		
		googleAnalytics.LogEvent("Social", "Leaderboard", "High Score", (long) c.GetGameStats().Highscore);
	
		if(isLogedIn) {
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LEADERBOARD_ID);			
		} else {
			Social.localUser.Authenticate((bool success) => {
				if(success) {
					isLogedIn = true;
					// A high score earned before sign-in is reported right after it.
					PostNewScore();
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LEADERBOARD_ID);
				} else {
					Debug.Log("Can't log to the google play games services!");				
				}
			});	
		}
	}
	
	public bool IsLogedIn() {
		return isLogedIn;
	}
	
	public void PostNewScore() {		
		if(isLogedIn) {
			GameStats gs = c.GetGameStats();

			if (gs.Highscore > gs.HighscoreGP) {
				googleAnalytics.LogEvent("Social", "Leaderboard", "New High Score", (long) gs.Highscore);
				Social.ReportScore(gs.Highscore, LEADERBOARD_ID, (bool success) => {
					if(success){
						// HighscoreGP moves only on success, so a failed report is retried on the
						// next call.
						gs.HighscoreGP = gs.Highscore;
						gs.SaveAll();
					}
				});			
			}
		}
	}	
}
