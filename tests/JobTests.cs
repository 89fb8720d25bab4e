using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the host as a player would.
/// </summary>
public class JobTests : Play {

	[Fact]
	public void StartLaysTheLineDrawsHintsAndPauseBarPlaysMusicAndLoadsAnAd() {
		Start();
		Transform[] line = Line();
		// The fresh line is five tiles, starting with the first tile, each 5.12 world units above
		// the one below it.
		Assert.Equal(5, line.Length);
		Assert.Equal("TILE_0", line[0].gameObject.tag);
		for (int i = 1; i < 5; i++) {
			Assert.Equal(line[i - 1].position.y + 5.12f, line[i].position.y, 3);
		}
		Assert.True(Drawn(Texts.StayOnTheLine) && Drawn(Texts.KeepTouching) && Drawn(Texts.TouchMe));
		Assert.True(Drawn("soundIcon") && Drawn("musicIcon") && Drawn("infoIcon"));
		Assert.Contains("audio: Music plays music", Output);
		Assert.Contains("ads: banner shown", Output);
		Assert.Contains("ads: ad loaded", Output);
	}

	[Fact]
	public void HoldingTheDotMovesItAndScrollsTheLineAndLiftingPauses() {
		Start();
		NoObstacles();
		Transform tiles = Tag("TILES").transform;
		// The finger goes down on the dot at 240,320 and slides 10 pixels right, then the game
		// runs 30 frames; the obstacles are gone, so the run cannot end early.
		Run("down 240 320", "move 250 320", "frames 30");
		Assert.Equal(0.125f, Tag("Player").transform.position.x, 3);
		// The tiles' parent scrolls down as the dot advances, so its negated y is the distance
		// run.
		float distance = -tiles.position.y;
		Assert.True(1 < distance);
		Assert.Equal((int) (distance * C.GetScoreFactor()), C.GetScore());
		// The factor may trail the distance by up to 0.1 units. For example, at distance 2 it must
		// lie between 1.0095 and 1.01; the tile update factor at 332 grows ten times slower.
		Assert.InRange(C.GetSpeedFactor(), 1 + (distance - 0.1f) / 200, 1 + distance / 200);
		Assert.InRange(C.GetTileUpdateFactor(), 1 + (distance - 0.1f) / 2000, 1 + distance / 2000);
		Assert.False(Drawn(Texts.TouchMe) || Drawn("soundIcon"));

		// After 200 more frames the passed tiles must have been recycled. The line is still five
		// tiles, none of them the first tile, and the bottom one is no more than two spacings
		// (plus 0.2) below zero.
		Run("frames 200");
		Transform[] line = Line();
		Assert.Equal(5, line.Length);
		Assert.DoesNotContain(line, t => "TILE_0" == t.gameObject.tag);
		Assert.InRange(line[0].position.y, -10.24f - 0.2f, 0);
		for (int i = 1; i < 5; i++) {
			Assert.Equal(line[i - 1].position.y + 5.12f, line[i].position.y, 3);
		}

		// Clears Output so the banner check below only sees what the lift caused.
		Forget();
		Run("up", "frames 15");
		// Fifteen frames after lifting, the pause has set in, so five more frames leave the tiles
		// where they were.
		float y = tiles.position.y;
		Run("frames 5");
		Assert.Equal(y, tiles.position.y);
		Assert.Contains("ads: banner shown", Output);
		Assert.True(Drawn("soundIcon"));
	}

	[Fact]
	public void EachMoverMovesFasterAsTheTileUpdateFactorGrows() {
		Start();
		string[] movers = { "MTILE_1", "MTILE_2", "MTILE_3", "MTILE_4", "MTILE_5" };
		// Two separate instances of each mover are fetched. The fast set stays inactive while the
		// slow pace is measured, so its obstacles start fresh when it is measured later.
		GameObject[] slow = movers.Select(C.GetCache().GetObject).ToArray();
		GameObject[] fast = movers.Select(C.GetCache().GetObject).ToArray();
		foreach (GameObject tile in fast) {
			tile.SetActive(false);
		}
		float[] slowPace = Paces(slow);

		Run("down 240 320");
		// One frame of 2000 seconds runs the distance far enough that both factors reach the
		// values asserted below (2.5 and 2). Time.deltaTime is then set back so the pace frames
		// are normal.
		Time.deltaTime = 2000;
		Run("frames 1");
		Time.deltaTime = 1f / 30;
		Run("frames 1");
		Assert.Equal(2.5f, C.GetSpeedFactor());
		Assert.Equal(2f, C.GetTileUpdateFactor());
		foreach (GameObject tile in fast) {
			tile.SetActive(true);
		}
		float[] fastPace = Paces(fast);
		for (int i = 0; i < movers.Length; i++) {
			// A mover counts as faster only if it moved, turned or grew by more than one and a
			// half times its slow pace over the same two frames.
			Assert.True(0 < slowPace[i] && 1.5f * slowPace[i] < fastPace[i], movers[i] + ": " + slowPace[i] + " then " + fastPace[i]);
		}

		// A new game puts the tile update factor back to 1.
		C.StartNewGame();
		Assert.Equal(1f, C.GetTileUpdateFactor());
	}

	/// <summary>
	/// How far each tile's obstacles move, turn and grow over two frames, after their first.
	/// </summary>
	private static float[] Paces(GameObject[] tiles) {
		Run("frames 1");
		float[][] before = tiles.Select(Pose).ToArray();
		Run("frames 2");
		// For each tile, sums the absolute change of every number in its pose between the two
		// snapshots.
		return tiles.Select((t, i) => Pose(t).Zip(before[i], (a, b) => Math.Abs(a - b)).Sum()).ToArray();
	}

	private static float[] Pose(GameObject tile) {
		// Flattens every descendant of the tile into three numbers (local x, rotation z and local
		// scale x), in the fixed order that Below walks.
		return Below(tile.transform).SelectMany(t => new[] { t.localPosition.x, t.rotation.z, t.localScale.x }).ToArray();
	}

	[Fact]
	public void LeavingTheLineEndsTheRunOnceAndShowsGameOverTwoSecondsLater() {
		Start();
		// After ten held frames, moving to 300,320 leaves the line. At the default step of one
		// thirtieth, 59 frames are just under two seconds, so the run has ended (counted once,
		// despite 59 frames) but no game-over view exists yet.
		Hold(10);
		Run("move 300 320", "frames 59");
		Assert.Equal(1, Count("analytics: Game / Ended / Game Over"));
		Assert.Equal(1, Count("audio: GameController plays gameOver"));
		Assert.True(Tag("GameOverExplosion").GetComponent<ParticleSystem>().isPlaying);
		Assert.Null(Tag("GAME_OVER_VIEW"));
		Assert.DoesNotContain("Music volume 0.3", Output);

		// Two more frames make 61, which passes two seconds: the music drops to 0.3, the play view
		// goes and the play-again button is drawn.
		Run("frames 2");
		Assert.Contains("audio: Music volume 0.3", Output);
		Assert.Null(Tag("PLAY_VIEW"));
		Assert.True(Drawn("playAgainIcon"));
	}

	[Fact]
	public void TouchingAnObstacleEndsTheRun() {
		Start();
		// The fetched obstacle tile is active in the scene, and the move to 256,195 ends the dot
		// on it without leaving the line.
		C.GetCache().GetObject("MTILE_5");
		Run("down 240 320", "move 256 195");
		Assert.True(Tag("Player").GetComponent<PlayerController>().IsGameOver());
		Assert.Equal(1, Count("analytics: Game / Ended / Game Over"));
	}

	[Fact]
	public void GameOverScreenCountsUpLevelsUpSavesAndPlaysAgain() {
		Start();
		// With progress at 0.999 of level 20, a 30-frame run is enough to reach the next level.
		Stats.Level = 20;
		Stats.CurrentProgress = 0.999f;
		Hold(30);
		Run("move 300 320");
		int score = C.GetScore();
		Run("frames 61");
		Assert.True(Drawn(Texts.Score + ": 0"));
		// The score counts up from 0 on the game-over screen; a click on the frame jumps to the
		// final score.
		Click("frame");
		Assert.True(Drawn(Texts.Score + ": " + score) && Drawn(Texts.Highscore + ": " + score));
		Assert.Equal(21, Stats.Level);
		Assert.Equal(0, Stats.CurrentProgress);
		Transform view = Tag("GAME_OVER_VIEW").transform;
		// The game-over view shows the next level's tile as an active preview.
		Assert.Contains(Below(view), t => t.gameObject.activeSelf && "TILE_17" == t.gameObject.tag);
		Assert.Equal(21, PlayerPrefs.GetInt("current_level"));
		Assert.Equal(score, PlayerPrefs.GetInt("highscore"));

		Click("playAgainIcon");
		Assert.Null(Tag("GAME_OVER_VIEW"));
		Assert.Equal(0, C.GetScore());
		// Playing again resets the score and lays the line from the first tile.
		Assert.Equal("TILE_0", Line()[0].gameObject.tag);
		Hold(30);
		Crash();
		// A second run on level 21 saves a small, nonzero progress.
		Assert.Equal(C.GetCurrentProgress(), Stats.CurrentProgress);
		Assert.InRange(Stats.CurrentProgress, 0.0005f, 0.1f);

		// Past the last tile no preview is shown, and the one shown before goes back to the cache
		// once.
		string preview = C.GetNewTileController().TileAt(Stats.Level + 1);
		// TileAt returns null past 30, so from here on no preview is shown. Two rounds are played
		// to check that the earlier preview is not put back twice.
		Stats.Level = 30;
		for (int round = 0; round < 2; round++) {
			Click("playAgainIcon");
			Hold(30);
			Crash();
		}
		Assert.Equal(5, Line().Length);
		// Twelve fetches of the preview tag give twelve distinct objects. If the preview had been
		// put back twice, the same object could come out twice.
		Assert.Equal(12, Enumerable.Range(0, 12).Select(i => C.GetCache().GetObject(preview)).Distinct().Count());
		// On the game-over screen, escape goes back to the play view with the score at zero.
		Run("key escape");
		Assert.NotNull(Tag("PLAY_VIEW"));
		Assert.Equal(0, C.GetScore());
	}

	[Fact]
	public void PauseBarSwitchesSoundAndMusicAndOpensTheInfoDialog() {
		Start();
		Click("soundIcon");
		Assert.True(Drawn("soundOffIcon"));
		Assert.Equal(0, PlayerPrefs.GetInt("audio_on"));
		Click("musicIcon");
		Assert.Contains("audio: Music stops", Output);
		Assert.Equal(0, PlayerPrefs.GetInt("music_on"));
		// Of the sound and music clicks, exactly one played the button sound.
		Assert.Equal(1, Count("plays buttonSound"));
		Click("musicOffIcon");
		// The music starts once at Start and once more when it is switched back on.
		Assert.Equal(2, Count("audio: Music plays music"));
		Assert.Equal(1, PlayerPrefs.GetInt("music_on"));

		Click("infoIcon");
		// The info dialog draws its background and one label joining the two texts with a blank
		// line.
		Assert.True(Drawn("infoDialogBG") && Drawn(Texts.Copyright + "\n\n" + Texts.MusicBy));
		Click("closeIcon");
		Assert.False(Drawn("infoDialogBG"));
	}

	[Fact]
	public void LeaderboardSignsInShowsItselfOnceInFiveSecondsAndPostsEachHighScoreOnce() {
		Start();
		Click("leaderboardIcon");
		// Two clicks one frame apart sign in once and open the leaderboard once, with a best of 0.
		Click("leaderboardIcon");
		Assert.Equal(1, Count("games: signed in"));
		Assert.Equal(1, Count("games: leaderboard YOUR_LEADERBOARD_ID, best 0"));
		Hold(30);
		Crash();
		int score = C.GetScore();
		Assert.Equal(1, Count("games: score " + score + " reported to YOUR_LEADERBOARD_ID"));
		Assert.Equal(score, Stats.HighscoreGP);
		Click("playAgainIcon");
		// A five-frame run scores less than the reported high score, so nothing more is reported.
		Hold(5);
		Crash();
		Assert.Equal(1, Count("reported"));
	}

	[Fact]
	public void RemoveAdsOpensTheStorePageOfTheStore() {
		Start();
		Click("removeAds");
		Assert.Contains("url: open market://details?id=com.dravodex.followtheline", Output);
		// Each store option leads the remove-ads button to its own store page; with --slideme
		// there is no remove-ads button and the fbIcon button is drawn.
		Start(null, "--amazon");
		Click("removeAds");
		Assert.Contains("url: open http://www.amazon.com/gp/mas/dl/android?p=com.dravodex.followtheline", Output);
		Start(null, "--slideme");
		Assert.False(Drawn("removeAds"));
		Assert.True(Drawn("fbIcon"));
	}

	[Fact]
	public void FacebookInitialisesLogsInAndPostsTheHighScore() {
		Start();
		Stats.Highscore = 42;
		Click("fbIcon");
		Assert.Contains("facebook: initialised", Output);
		Assert.Contains("facebook: logged in", Output);
		Assert.Contains("facebook: post \"" + Texts.FBFeedScorePre + 42 + Texts.FBFeedScorePost + "\"", Output);
		// A second click does not initialise again but posts again.
		Click("fbIcon");
		Assert.Equal(1, Count("facebook: initialised"));
		Assert.Equal(2, Count("facebook: post"));
	}

	[Fact]
	public void OnlineButtonsHideWithoutNetwork() {
		Start();
		Application.internetReachability = NetworkReachability.NotReachable;
		// One frame is needed for the pause bar to pick up the lost connection.
		Run("frames 1");
		Assert.False(Drawn("leaderboardIcon") || Drawn("removeAds") || Drawn("fbIcon"));
		Assert.True(Drawn("infoIcon"));
	}

	[Fact]
	public void EscapeOpensTheExitDialogWhichClosesOrQuits() {
		Start();
		Run("key escape");
		Assert.True(Drawn("exitDialogBG") && Drawn(Texts.ExitWindowText));
		Click("closeIcon");
		Assert.False(Drawn("exitDialogBG"));
		// Once reopened, the dialog is also closed by a click at 240,100 and by a second escape,
		// and none of these quits.
		Run("key escape", "click 240 100");
		Assert.False(Drawn("exitDialogBG"));
		Run("key escape", "key escape");
		Assert.False(Drawn("exitDialogBG"));
		Assert.False(Application.quitRequested);
		Run("key escape");
		Click("closeButtonBGIcon");
		// Quitting goes through one exact sequence: the analytics event, the button sound,
		// dispatching and disposing analytics, then the quit request.
		Assert.Contains("analytics: Exit Dialog / Exit the Game\naudio: GameController plays buttonSound\nanalytics: hits dispatched\nanalytics: disposed\napplication: quit", Output);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void BannerHidesWhileMovingAndALaterStartShowsItsFirstAd() {
		// The first start with a fresh prefs file shows no ad; pressing down hides the banner and
		// plays the sight sound.
		Start(prefs);
		Assert.DoesNotContain("ads: ad shown", Output);
		Run("down 240 320");
		Assert.EndsWith("ads: banner hidden\naudio: GameController plays sight\n", Output);
		Run("up");
		Assert.EndsWith("ads: banner shown at TOP\n", Output);

		Forget();
		// The second start with the same prefs shows an ad at once.
		Start(prefs);
		Assert.Contains("ads: ad shown", Output);
		Assert.True(Tag("GameController").GetComponent<AdsController>().IsAdVisible());

		Forget();
		// With --paid, a whole run prints no ad lines and the remove-ads button is not drawn.
		Start(prefs, "--paid");
		Hold(5);
		Run("up");
		Assert.DoesNotContain("ads:", Output);
		Assert.False(Drawn("removeAds"));
	}

	[Fact]
	public void SettingsAndProgressSurviveARestartAndKeysChangeThem() {
		Start(prefs);
		// A new prefs file starts at level 4 with sound and music on and no high score.
		Assert.Equal(4, Stats.Level);
		Assert.True(Stats.IsSoundOn && Stats.IsMusicOn);
		Assert.Equal(0, Stats.Highscore);
		Click("soundIcon");
		Hold(30);
		Crash();
		int score = C.GetScore();

		// Restarting with the same prefs keeps the score, the progress, the muted sound and a run
		// count of 2.
		Start(prefs);
		Assert.Equal(score, Stats.Highscore);
		Assert.True(0 < Stats.CurrentProgress);
		Assert.Equal(2, Stats.RunCount);
		Assert.True(Drawn("soundOffIcon"));
		// The + and - keys step the level, and r resets it to 4 and clears the saved high score.
		Run("key +");
		Assert.Equal(5, Stats.Level);
		Run("key -", "key -");
		Assert.Equal(3, Stats.Level);
		Run("key r");
		Assert.Equal(4, Stats.Level);
		Assert.Equal(0, PlayerPrefs.GetInt("highscore"));

		// With --demo, the level, high score, progress and score factor are fixed.
		Start(null, "--demo");
		Assert.Equal(29, Stats.Level);
		Assert.Equal(100, Stats.Highscore);
		Assert.Equal(0.8f, Stats.CurrentProgress);
		Assert.Equal(5, C.GetScoreFactor());
	}

	[Fact]
	public void BackgroundStepsThroughColoursTurnsRedAtGameOverAndANewGameRecoloursThePlayer() {
		Start();
		C.StartNewGame();
		SpriteRenderer background = Tag("Player").GetComponent<PlayerController>().bgObject.GetComponent<SpriteRenderer>();
		// Over 1100 frames the background steps to about 1, 0.35, 0.81; 300 frames later its blue
		// has fallen and its green risen.
		Run("frames 1100");
		Color c = background.color;
		Assert.True(Math.Abs(c.r - 1f) < 0.1f && Math.Abs(c.g - 0.35f) < 0.1f && Math.Abs(c.b - 0.81f) < 0.1f);
		Run("frames 300");
		Assert.True(background.color.b < 0.7f && background.color.g > c.g);

		Hold(5);
		// One frame after leaving the line, the background is pure red.
		Run("move 300 320", "frames 1");
		Assert.Equal(Color.red, background.color);
		C.StartNewGame();
		// A new game gives the trail and the aura the dot's new colour.
		Color player = PlayerColor.color;
		Assert.Equal(player, Tag("Player").GetComponent<PlayerController>().trail.GetComponent<ParticleSystem>().startColor);
		Assert.Equal(player, Tag("Player").GetComponent<PlayerController>().aura.GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void ThePrintedFrameShowsTheColoursAndTheObstaclesComingDown() {
		// Resets the shared colour so the first printed background is always the same. The dot may
		// be any one of four colours.
		ColorChanger.c = ColorChanger.DEFAULT_COLOR;
		Start();
		Assert.Matches(@"dot at \(240, 320\) \((1.00, 0.50, 0.00|0.00, 1.00, 0.00|1.00, 0.26, 0.99|0.16, 0.42, 1.00)\); background \(0.00, 0.80, 1.00\); line:", Host.Describe());
		Run("down 240 320");
		// Runs frame by frame until the printed frame first includes obstacles.
		while (!Host.Describe().Contains("obstacles")) {
			Run("frames 1");
		}
		int[] ends = Ends();
		Run("frames 5");
		int[] later = Ends();
		// After five frames the first obstacle's y ends have grown in sum. Together with its x
		// changes and the change in its y spread, the ends moved by more than 2 printed units.
		Assert.True(later[1] + later[3] > ends[1] + ends[3]);
		Assert.True(2 < Math.Abs(later[0] - ends[0]) + Math.Abs(later[2] - ends[2]) + Math.Abs(later[1] - ends[1] - later[3] + ends[3]));
		Assert.DoesNotContain("background (0.00, 0.80, 1.00)", Host.Describe());
		Run("move 300 320", "frames 1");
		Assert.Contains("background (1.00, 0.00, 0.00)", Host.Describe());
	}

	/// <summary>
	/// The printed ends of the first obstacle: x, y, then x, y.
	/// </summary>
	private static int[] Ends() {
		// Reads the four signed whole numbers of the first obstacles entry from the printed frame.
		Match m = Regex.Match(Host.Describe(), @"obstacles \((-?\d+), (-?\d+)\)-\((-?\d+), (-?\d+)\)");
		return Enumerable.Range(1, 4).Select(i => int.Parse(m.Groups[i].Value)).ToArray();
	}

	[Fact]
	public void BackKeyClosesAnOpenAdElseQuits() {
		Start();
		// A back-key handler is added as its own object. With an ad open, escape closes the ad
		// without quitting; the next escape quits.
		new GameObject("back").AddComponent<StartAppBackPlugin>();
		AdsController ads = Tag("GameController").GetComponent<AdsController>();
		ads.ShowAd();
		Assert.True(ads.IsAdVisible());
		Run("key escape");
		Assert.False(ads.IsAdVisible());
		Assert.False(Application.quitRequested);
		Run("key escape");
		Assert.True(Application.quitRequested);
	}
}
