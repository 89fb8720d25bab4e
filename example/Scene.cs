/*
 * Builds the whole scene from four flags. It empties the engine, then creates each object with its
 * tag and parent and adds its components. It also sets the public fields that link the objects,
 * such as the one analytics component shared by the controller, leaderboard, pause menu and exit
 * dialog. Helpers make the tiles and moving tiles from two shared sprites. A last pass fills empty
 * art, font and sound fields with named blanks. Build must run before Engine.Load, because nothing
 * here is awoken until then.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scene, as the scene file would hold it: objects tagged as the scripts look them up,
/// and public fields wired as an inspector would. Art, sound and fonts are blank placeholders.
/// </summary>
public static class Scene {
	/// <summary>
	/// A line tile is 0.64 wide and 5.12 high, at 100 pixels a unit.
	/// </summary>
	private static readonly Sprite line = new Sprite(new Texture2D(64, 512), 100);
	/// <summary>
	/// The obstacle bar uses the same 100 pixels a unit, so its 120 by 20 pixels make it 1.2 by 0.2
	/// units.
	/// </summary>
	private static readonly Sprite bar = new Sprite(new Texture2D(120, 20), 100);

	public static void Build(bool isDemoMode, bool isPaid, bool isAmazon, bool isSlideMe) {
		// Reset also clears the engine's loaded flag, so the AddComponent calls below run no
		// Awake; Awake waits for Engine.Load, by which time Placeholders has filled the art
		// fields.
		Engine.Reset();
		GameObject gameController = Make("GameController", "GameController", null);
		gameController.AddComponent<AudioSource>();
		gameController.AddComponent<Cache>();
		Controller controller = gameController.AddComponent<Controller>();
		controller.isDemoMode = isDemoMode;
		controller.isFreeVersion = !isPaid;
		gameController.AddComponent<AudioController>();
		gameController.AddComponent<AdsController>();
		Leaderboard leaderboard = gameController.AddComponent<Leaderboard>();

		GoogleAnalyticsV3 analytics = Make("GAv3", null, null).AddComponent<GoogleAnalyticsV3>();
		controller.googleAnalytics = analytics;
		leaderboard.googleAnalytics = analytics;

		Make("Music", "Music", null).AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		GameObject mainCamera = Make("Main Camera", "MainCamera", null);
		mainCamera.AddComponent<Camera>();
		mainCamera.transform.position = new Vector3(0, 0, -10);

		GameObject background = Make("Background", null, null);
		background.AddComponent<SpriteRenderer>();
		background.AddComponent<ColorChanger>();

		GameObject player = Make("Player", "Player", null);
		player.transform.position = new Vector3(0, 1, 0);
		PlayerController pc = player.AddComponent<PlayerController>();
		pc.bgObject = background;
		// Setting a parent keeps the world position, so this child, made at the origin under the
		// player at (0, 1, 0), gets local position (0, -1, 0) and stays at the world origin.
		pc.playerTextureObject = Make("texture", null, player);
		pc.playerTextureObject.AddComponent<SpriteRenderer>();
		pc.playerTextureObject.AddComponent<PlayerColor>();
		pc.trail = Make("trail", null, player);
		pc.trail.AddComponent<ParticleSystem>();
		pc.trail.AddComponent<TrailController>();
		pc.aura = Make("aura", null, player);
		pc.aura.AddComponent<SpriteRenderer>();
		pc.aura.AddComponent<PlayerAuraController>();

		// An empty holder; Host.Describe prints the tags of its active children as the line.
		Make("TILES", "TILES", null);

		// GUI is made a child of PLAY_VIEW, so deactivating PLAY_VIEW also stops the GUI's Update
		// and OnGUI, because activeInHierarchy looks up through the parents.
		GameObject gui = Make("GUI", "GUI", Make("PLAY_VIEW", "PLAY_VIEW", null));
		MainGUI mainGUI = gui.AddComponent<MainGUI>();
		mainGUI.scoreGUI = Make("score", null, gui);
		mainGUI.scoreGUI.AddComponent<ScoreView>();
		mainGUI.howToGUI = Make("how-to", null, gui);
		mainGUI.howToGUI.AddComponent<HowToController>();
		mainGUI.pauseMenu = Make("pause menu", null, gui);
		PauseMenuGui pauseMenu = mainGUI.pauseMenu.AddComponent<PauseMenuGui>();
		pauseMenu.googleAnalytics = analytics;
		pauseMenu.AMAZON_STORE = isAmazon;
		pauseMenu.SLIDE_ME_STORE = isSlideMe;
		mainGUI.exitGUI = Make("exit dialog", "ExitDialog", gui);
		mainGUI.exitGUI.AddComponent<ExitDialogGUI>().googleAnalytics = analytics;

		GameObject gameOverView = Make("GAME_OVER_VIEW", "GAME_OVER_VIEW", null);
		gameOverView.AddComponent<GameOverGUI>();
		GameObject gameOverBackground = Make("background", null, gameOverView);
		gameOverBackground.AddComponent<SpriteRenderer>();
		gameOverBackground.AddComponent<GameOverBGColorChanger>();

		GameObject explosion = Make("GameOverExplosion", "GameOverExplosion", null);
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<Renderer>();
		explosion.AddComponent<GameOverExplosion>();

		// The plain tiles are TILE_0 and TILE_2 to TILE_17, seventeen in all.
		Tile("TILE_0");
		for (int i = 2; i <= 17; i++) {
			Tile("TILE_" + i);
		}
		// mover = i % 5 runs 1, 2, 3, 4, 0 and repeats, so each of the five movers gets three
		// tiles; MTILE_5, MTILE_10 and MTILE_15 take mover 0.
		for (int i = 1; i <= 15; i++) {
			MovingTile("MTILE_" + i, i % 5);
		}

		// Engine.Objects lists every object made above, children included, because each GameObject
		// registers itself when it is constructed.
		foreach (GameObject go in Engine.Objects) {
			foreach (Component c in go.GetComponents<Component>()) {
				Placeholders(c);
			}
		}
	}

	private static GameObject Make(string name, string tag, GameObject parent) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (null != parent) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	private static GameObject Tile(string tag) {
		GameObject tile = Make(tag, tag, null);
		tile.AddComponent<SpriteRenderer>().sprite = line;
		tile.AddComponent<LineTileProp>();
		tile.AddComponent<LineColor>();
		tile.AddComponent<ColorPerPixelDetection>();
		return tile;
	}

	private static GameObject Obstacle(GameObject parent, float x, float y) {
		GameObject obstacle = Make("obstacle", null, parent);
		// The position is set after parenting, so it is relative to the tile; y = 2.56 is half the
		// 5.12-unit tile height.
		obstacle.transform.localPosition = new Vector3(x, y, 0);
		obstacle.AddComponent<SpriteRenderer>().sprite = bar;
		obstacle.AddComponent<ColorPerPixelDetectionWithRotation>();
		obstacle.AddComponent<MovingObstacleColor>();
		return obstacle;
	}

	/// <summary>
	/// A tile with an obstacle halfway up that crosses the line from time to time; the movers are
	/// taken in turn.
	/// </summary>
	private static void MovingTile(string tag, int mover) {
		GameObject tile = Tile(tag);
		switch (mover) {
		case 0:
			Obstacle(tile, 0.5f, 2.56f).AddComponent<Rotator>();
			break;
		case 1:
			Obstacle(tile, 0.5f, 2.56f).AddComponent<Pendulum>();
			break;
		case 2:
			Obstacle(tile, 0, 2.56f).AddComponent<LeftRightSlider>();
			break;
		case 3:
			Obstacle(tile, 0.7f, 2.56f).AddComponent<Beating>();
			break;
		default:
			// Mover 4: both hammers start at the holder's origin, halfway up the tile.
			GameObject holder = Make("hammers", null, tile);
			holder.transform.localPosition = new Vector3(0, 2.56f, 0);
			HammerControl hammers = holder.AddComponent<HammerControl>();
			hammers.leftHammer = Obstacle(holder, 0, 0);
			hammers.rightHammer = Obstacle(holder, 0, 0);
			break;
		}
	}

	/// <summary>
	/// Every Texture, Font and AudioClip field left empty gets a blank placeholder named after it.
	/// </summary>
	private static void Placeholders(Component c) {
		foreach (FieldInfo f in c.GetType().GetFields()) {
			// Only public fields are scanned, and the type must match exactly, so a field declared
			// as Texture2D or another subclass stays empty.
			if (null == f.GetValue(c) && (typeof(Texture) == f.FieldType || typeof(Font) == f.FieldType || typeof(AudioClip) == f.FieldType)) {
				// Texture fields get a 256 by 64 Texture2D; Font and AudioClip fields get a new
				// instance of the field's own type.
				UnityEngine.Object art = typeof(Texture) == f.FieldType ? new Texture2D(256, 64) : (UnityEngine.Object) Activator.CreateInstance(f.FieldType);
				art.name = f.Name;
				f.SetValue(c, art);
			}
		}
	}
}
