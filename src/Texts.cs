/// <summary>
/// The texts that the GUI shows.
/// </summary>
public static class Texts {
	public const string Exit = "Exit";
	public const string ExitWindowText = "Do you really want to leave the game?";

	public const string Score = "Score";
	public const string Highscore = "Highscore";
	public const string NextLevel = "Next level";
	public const string LevelUnlocked = "Unlocked!";

	public const string StayOnTheLine = "Stay on the line";
	public const string KeepTouching = "Keep touching to move";
	public const string TouchMe = "Touch me";

	public const string Close = "Close";
	public const string Copyright = "Copyright: all rights reserved.";
	public const string MusicBy = "Music by its composer, used with permission.";
	public const string FBFeedNoScore = "Can you stay on the line?";
	/// <summary>
	/// FBFeedScorePre ends with a space and FBFeedScorePost begins with one, so a number put
	/// between them, such as 120, reads "My high score is 120 points. Can you beat it?"
	/// </summary>
	public const string FBFeedScorePre = "My high score is ";
	public const string FBFeedScorePost = " points. Can you beat it?";
	public const string FBFeedLinkName = "Play it now";
	public const string FBFeedLinkCap = "Hold the dot on the line";
}
