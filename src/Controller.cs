/*
 * Runs the endless-scrolling game loop: while the player moves, a five-slot ring of tiles under
 * one parent slides downward, the lowest tile is recycled through the cache and placed on top, and
 * distance drives speed, score and level progress. GameOver, called from outside, stops the run,
 * and after a short wait a menu is shown until StartNewGame rebuilds the tiles.
 */
using UnityEngine;

public class Controller : MonoBehaviour {

	private const float GAME_OVER_WAIT_TIME = 2f;

	private AdsController adsController;

	public GoogleAnalyticsV3 googleAnalytics;
	public bool isDemoMode;
	public bool isFreeVersion = true;
	private PlayerController pc;
	private AudioController ac;

	private GameScreens currentScreen;
	enum GameScreens { InGame, GameOverMenu};
	private GameObject playView;
	private GameObject gameOverView;

	private Cache cache;
	private GameObject tilesParent;
	/// <summary>
	/// Ring buffer of visible tiles; ctile is the index of the topmost one, and the slot after it,
	/// wrapping, holds the lowest.
	/// </summary>
	private GameObject[] tiles =  new GameObject[5];
	private GameObject player;
	private int ctile;

	private bool isMoving;
	private Vector3 cpos;
	private float distance;
	private float speed = 2f;
	private float speedFactor = 1f;
	private float tileUpdateFactor = 1f;

	private bool isGameOver = false;
	private float gameOverElapsedTime;
	public void Awake() {
		ac = GetComponent <AudioController>();
		adsController = GetComponent<AdsController>();
		gameStats = new GameStats(isDemoMode);
		// The game-over view is looked up before it is deactivated, because tag lookup does not
		// find inactive objects.
		playView = GameObject.FindGameObjectWithTag("PLAY_VIEW");
		gameOverView = GameObject.FindGameObjectWithTag("GAME_OVER_VIEW");
		gameOverView.SetActive(false);
		player = GameObject.FindGameObjectWithTag("Player");
		pc = player.GetComponent<PlayerController>();
		tilesParent = GameObject.FindGameObjectWithTag("TILES");
		cache = GetComponent<Cache>();
		ntc = new NewTileController(cache, gameStats);
		CreateInitialLine();
		cpos = tilesParent.transform.position;
		googleAnalytics.LogEvent ("Game", "Started", "New Game", gameStats.Level);
	}

	public void FirstAdLoaded() {
		// Shows an ad only before the player has moved in this run and from the second run on.
		if(distance == 0f && 1 < gameStats.RunCount) {
			adsController.ShowAd();
		}
	}
	public void Start() {
		adsController.LoadAd();
	}

	public void Update() {
		if (isGameOver) {
			GameOverUpdate();
		} else {
			GameRunningUpdate();
		}
		if (Input.GetKeyDown("r")) {
			gameStats.ResetAll();
		} 
		if (Input.GetKeyDown("+")) {
			gameStats.Level++;
		}
		if (Input.GetKeyDown("-")) {
			gameStats.Level--;
		}
	}

	private void GameOverUpdate() {
		switch (currentScreen) {
		case GameScreens.InGame:
			GameOverInGameUpdate();
			break;
		default:
			break;
		}
	}

	private void GameOverInGameUpdate() {
		gameOverElapsedTime += Time.deltaTime;
		// Counts time since GameOver; after two seconds the menu appears, and since currentScreen
		// then leaves InGame, GameOverUpdate does nothing more.
		if (gameOverElapsedTime > GAME_OVER_WAIT_TIME) {
			ac.SetMusicVolumeToGameOverLevel();
			gameOverElapsedTime = 0;
			ShowGameOverMenu();
		}

	}

	public void StartNewGame() {
		HideGameOverMenu();
		NewGame();
	}

	private void NewGame() {
		googleAnalytics.LogEvent ("Game", "Started", "New Game", gameStats.Level);
		ac.SetMusicVolumeToPlayLevel();
		pc.NewGame();
		// All current tiles go back to the cache before a fresh line is taken from it.
		ResetTiles ();
		CreateInitialLine ();
		isGameOver = false;
		distance = 0f;
		UpdateSpeedFactor();
		UpdateTileUpdateFactor();
	}

	private void ShowGameOverMenu() {
		currentScreen = GameScreens.GameOverMenu;
		playView.SetActive(false);
		gameOverView.SetActive(true);
		gameOverView.GetComponent<GameOverGUI>().Reset();
	}

	private void HideGameOverMenu() {
		currentScreen = GameScreens.InGame;
		playView.SetActive(true);
		gameOverView.SetActive(false);
	}

	private void GameRunningUpdate() {
		isMoving = pc.IsMooving();
		if(isMoving) {
			UpdateSpeedFactor();
			UpdateTileUpdateFactor();
			float d = speed * speedFactor * Time.deltaTime;
			distance += d;
			cpos.y -= d;
			tilesParent.transform.position = cpos;
		}

		int firstTile = GetFirstTileIndex();
		// The lowest tile is recycled once its position lies more than two of its heights below
		// zero; the new tile is stacked on ctile and its slot becomes the new top.
		if (tiles [firstTile].transform.position.y  + 2 * tiles [firstTile].gameObject.GetComponent<TileProp> ().GetHeight () < 0) {
			cache.PutObject (tiles [firstTile]);
			SetTileAt (ntc.GetNextTile (), firstTile, ctile);
			ctile = firstTile;
		}

		// Rebases coordinates: the parent moves up 50 while each tile moves down 50 locally, so
		// world positions stay the same and values stay near the origin.
		if(tilesParent.transform.position.y < -50) {
			cpos.y += 50;
			tilesParent.transform.position = cpos;
			foreach(GameObject g in tiles) {
				Vector3 newPos = new Vector3(g.transform.localPosition.x, g.transform.localPosition.y - 50, g.transform.localPosition.z);
				g.transform.localPosition = newPos;
			}
		}
	}

	private void UpdateSpeedFactor () {
		// E.g. distance 100 gives 1.5; the 2.5 cap is reached at distance 300.
		speedFactor = Mathf.Min (2.5f, 1f + distance/200);
	}

	private void UpdateTileUpdateFactor () {
		// Grows ten times slower, reaching its cap of 2 at distance 2000.
		tileUpdateFactor = Mathf.Min (2f, 1f + distance/2000);
	}

	private int GetFirstTileIndex() {
		return ctile == tiles.Length - 1 ? 0 : ctile +1; 
	}

	private void ResetTiles() {
		for(int i = 0; i < tiles.Length; i++) {
			cache.PutObject(tiles[i]);
		}
	}
	private void CreateInitialLine () {
		// The first tile is always TILE_0; the other four come from ntc, each stacked on the one
		// before, leaving ctile at the last slot.
		tiles [0] = cache.GetObject ("TILE_0");
		tiles [0].transform.parent = tilesParent.transform;
		for (int i = 1; i < tiles.Length; i++) {
			SetTileAt(ntc.GetNextTile(), i, i-1);
		}
		ctile = tiles.Length - 1;
	}

	private void SetTileAt(GameObject tile, int pos, int lpos) {
		tiles [pos] = tile;
		tiles [pos].transform.parent = tilesParent.transform;
		// Keeps the tile's own x and z and sets its y to the top of the tile at lpos.
		tiles [pos].transform.position = new Vector3 (tiles[pos].transform.position.x,  tiles[lpos].transform.position.y + tiles [lpos].gameObject.GetComponent<TileProp> ().GetHeight (), tiles[pos].transform.position.z );
	}

	public void GameOver() {
		// Guarded so repeated calls within one run log and play the sound once.
		if(!isGameOver) {
			googleAnalytics.LogEvent("Game", "Ended", "Game Over", GetScore());
			GetComponent<AudioController>().PlayGameOver();
			isGameOver = true;
			pc.OffLine();
		}
	}


	public float GetCurrentSpeed() {
		return speed * speedFactor; 
	}
	
	public float GetSpeedFactor() {
		return speedFactor; 
	}
	
	public float GetTileUpdateFactor() {
		return tileUpdateFactor; 
	}

	public int GetScoreFactor() {
		return isDemoMode ? 5: gameStats.Level - NewTileController.FIRST + 1;
	}

	public int GetScore() {
		return (int)(distance * GetScoreFactor ());
	}

	public float GetCurrentProgress() {
		return distance/GetNextLevelAtDistance();
	}

	public float GetNextLevelAtDistance() {
		// The conditional binds looser than the product, so demo mode gives 400; otherwise a
		// factor of 1 gives 300 and a factor of 3 gives 300 × 1.4 = 420.
		return isDemoMode ? 400:300 * (1f +  (GetScoreFactor() - 1f) * 0.2f);
	}

	public bool IsGameStarted() {
		return 0f < distance;
	}

	public GameStats GetGameStats() {
		return gameStats;
	}
	
	public NewTileController GetNewTileController () {
		return ntc;
	}

	public Cache GetCache () {
		return cache;
	}

	private GameStats gameStats;
	private NewTileController ntc;

	public bool IsFreeVersion () {
		return isFreeVersion;
	}
}
