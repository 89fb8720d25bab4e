/*
 * Checks directly on the game's parts the rules the jobs rely on: saved stats, the order of new
 * tiles, the object cache, the level-driven factors, and when a high score is celebrated. One test
 * picks tiles on a task with a five-second limit, so a pick that never ends fails the test rather
 * than hanging it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : Play {

	[Fact]
	public void GameStatsCountsRunsAndInDemoModeSavesFixedScoresButTheLevel() {
		PlayerPrefs.Load(null);
		Assert.Equal(1, new GameStats(false).RunCount);
		// A demo stats object saves the level it is given, but saves fixed values (100, 100 and
		// 0.8) for the scores and the progress.
		GameStats demo = new GameStats(true);
		demo.Level = 7;
		demo.Highscore = 500;
		demo.HighscoreGP = 500;
		demo.CurrentProgress = 0.1f;
		demo.SaveAll();
		Assert.Equal(7, PlayerPrefs.GetInt("current_level"));
		Assert.Equal(100, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(100, PlayerPrefs.GetInt("gp_highscore"));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("current_progress"));
		// Each new stats object counts one more run and reads back what the demo saved.
		GameStats next = new GameStats(false);
		Assert.Equal(2, next.RunCount);
		Assert.Equal(7, next.Level);
		Assert.Equal(100, next.Highscore);
	}

	[Fact]
	public void NewTilesNeverRepeatWithinThreeAtAnyLevelAndTileAtIsNullOutOfRange() {
		Start();
		NewTileController ntc = C.GetNewTileController();
		Stats.Level = 40;
		// At level 40, the last tile turns up within 300 picks.
		Assert.Contains("MTILE_14", Enumerable.Range(0, 300).Select(i => ntc.GetNextTile().tag));
		Stats.Level = 1;
		Task<string[]> low = Task.Run(() => Enumerable.Range(0, 60).Select(i => ntc.GetNextTile().tag).ToArray());
		Assert.True(low.Wait(5000));
		string[] picks = low.Result;
		// Each pick differs from the two before it, and level 1 offers only three tiles.
		for (int i = 2; i < picks.Length; i++) {
			Assert.NotEqual(picks[i], picks[i - 1]);
			Assert.NotEqual(picks[i], picks[i - 2]);
		}
		Assert.Equal(new[] { "MTILE_1", "TILE_3", "TILE_6" }, picks.Distinct().OrderBy(t => t));
		Assert.Equal("TILE_3", ntc.TileAt(0));
		Assert.Equal("MTILE_14", ntc.TileAt(30));
		Assert.Null(ntc.TileAt(31));
		Assert.Null(ntc.TileAt(-1));
	}

	[Fact]
	public void CacheReusesAPutBackObjectAtTheOriginAndRefusesUnknownTags() {
		Start();
		Cache cache = C.GetCache();
		GameObject tile = cache.GetObject("TILE_2");
		tile.transform.position = new Vector3(1, 2, 0);
		tile.transform.rotation = Quaternion.Euler(0, 0, 30);
		// Putting a tile back deactivates it. The next fetch reactivates that same object at the
		// origin with no rotation, and the fetch after that makes a new one.
		cache.PutObject(tile);
		Assert.False(tile.activeSelf);
		Assert.Same(tile, cache.GetObject("TILE_2"));
		Assert.True(tile.activeSelf);
		Assert.Equal(0f, Vector3.Distance(Vector3.zero, tile.transform.position));
		Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, tile.transform.rotation));
		Assert.NotSame(tile, cache.GetObject("TILE_2"));
		Assert.Throws<KeyNotFoundException>(() => cache.GetObject("TILE_1"));
	}

	[Fact]
	public void ScoreFactorAndNextLevelDistanceFollowTheLevel() {
		Start();
		Assert.Equal(1, C.GetScoreFactor());
		Assert.Equal(300f, C.GetNextLevelAtDistance());
		Stats.Level = 6;
		// Two levels up from the default of 4, the score factor is 3 and the next level lies 120
		// units further on.
		Assert.Equal(3, C.GetScoreFactor());
		Assert.Equal(420f, C.GetNextLevelAtDistance(), 3);
		Start(null, "--demo");
		Assert.Equal(400f, C.GetNextLevelAtDistance());
	}

	[Fact]
	public void OnlyABeatenStoredHighScoreIsCelebrated() {
		Start();
		Hold(20);
		// The first run sets a high score over the stored 0 but is not celebrated.
		Crash();
		Run("frames 60");
		Assert.Equal(C.GetScore(), Stats.Highscore);
		Assert.True(0 < Stats.Highscore);
		Assert.Equal(0, Count("plays highScore"));

		Click("playAgainIcon");
		// A longer second run beats the stored score, and the high-score sound plays once.
		Hold(40);
		Crash();
		Run("frames 90");
		Assert.Equal(C.GetScore(), Stats.Highscore);
		Assert.Equal(1, Count("plays highScore"));
	}
}
