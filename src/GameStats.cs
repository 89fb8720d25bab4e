/*
 * Keeps level, level progress, high scores, run count and audio toggles in PlayerPrefs. The
 * constructor loads them, and a stored level of 0 means nothing was saved yet, so play starts at
 * the first level with audio on. Demo mode pins level 29, progress 0.8 and both high scores at
 * 100. SaveAll writes everything and flushes.
 */
using UnityEngine;

public class GameStats {
	
	private const string LEVEL = "current_level";
	private const string PROGRESS = "current_progress";	
	private const string HIGHSCORE = "highscore";
	private const string HIGHSCORE_IN_GP = "gp_highscore";
	private const string MUSIC_ON = "music_on";
	private const string AUDIO_ON = "audio_on";
	private const string RUN_COUNT = "run_count";
	
	private bool isDemoMode;
	
	public GameStats(bool isDemoMode) {
		this.isDemoMode = isDemoMode;
		
		Level = this.isDemoMode ? 29 : PlayerPrefs.GetInt(LEVEL);		
		IsMusicOn = 1 == PlayerPrefs.GetInt(MUSIC_ON);
		IsSoundOn = 1 == PlayerPrefs.GetInt(AUDIO_ON);
		
		// PlayerPrefs returns 0 for a key that was never set.
		if(0 == Level) {
			Level = NewTileController.FIRST;
			IsMusicOn = true;
			IsSoundOn = true;
		}
		
		// Each construction counts one more run, stored only when SaveAll runs.
		RunCount = PlayerPrefs.GetInt(RUN_COUNT) + 1;
		
		CurrentProgress = this.isDemoMode ? 0.8f : PlayerPrefs.GetFloat(PROGRESS);
		Highscore = this.isDemoMode ? 100 : PlayerPrefs.GetInt(HIGHSCORE);
		HighscoreGP = this.isDemoMode ? 100 : PlayerPrefs.GetInt(HIGHSCORE_IN_GP);		
	}
	
	public int RunCount { get; set; }
	public int Level { get; set; }
	public float CurrentProgress { get; set; }
	public int Highscore { get; set; }
	public int HighscoreGP { get; set; }
	public bool IsSoundOn { get; set; }
	public bool IsMusicOn { get; set; }
	
	public void ResetAll() {
		Level = NewTileController.FIRST;
		CurrentProgress = 0;
		Highscore = 0;
		HighscoreGP = 0;
		IsSoundOn = true;
		IsMusicOn = true;
		RunCount = 0;
		
		SaveAll();
	}	
	
	/// <summary>
	/// In demo mode the fixed demo values are written instead of progress and scores, while level,
	/// audio flags and run count are saved as they are.
	/// </summary>
	public void SaveAll() {
		PlayerPrefs.SetInt(LEVEL, Level);

		PlayerPrefs.SetFloat(PROGRESS, isDemoMode ? 0.8f : CurrentProgress);
		PlayerPrefs.SetInt(HIGHSCORE, isDemoMode ? 100 : Highscore);
		PlayerPrefs.SetInt(HIGHSCORE_IN_GP, isDemoMode ? 100 : HighscoreGP);
		
		PlayerPrefs.SetInt(AUDIO_ON, IsSoundOn ? 1 : 0);
		PlayerPrefs.SetInt(MUSIC_ON, IsMusicOn ? 1 : 0);
		
		PlayerPrefs.SetInt(RUN_COUNT, RunCount);
		
		PlayerPrefs.Save();
	}

}
