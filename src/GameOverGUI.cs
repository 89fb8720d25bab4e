/*
 * Draws the end-of-round screen with Unity's immediate-mode GUI: a score that counts up, the high
 * score, a bar filling toward the next level with that level's tile, the multiplier and a
 * play-again button. Reset returns the last shown tile to the cache, runs UpdateStats to fold the
 * round into the shared GameStats (saved and posted to the leaderboard), and zeroes the clocks
 * that drive the animations. OnGUI builds styles and rectangles on its first call. On every call
 * it then advances the count-up and the bar before drawing. Timed animations advance on repaint
 * events alone, and Escape or the button starts a new game through the Controller.
 */
using UnityEngine;

public class GameOverGUI : MonoBehaviour {
	/// <summary>
	/// Compared against Random.value, which lies in [0, 1], so roughly one play-again press in
	/// three shows an ad.
	/// </summary>
	private const float GAME_OVER_ADS_PROBABILITY = 0.33f;

	/// <summary>
	/// These four components are looked up in Awake on the object tagged GameController.
	/// </summary>
	private Controller c;
	private Leaderboard leaderboard;
	private AudioController audioController;
	private AdsController adsController;

	public Texture star;
	public Font font;
	public Texture quad;
	public Texture frame;
	public Texture nextLevelShield;
	public Texture unlockedShield;
		
	private GUIStyle scoreStyle;
	private GUIStyle highScoreStyle;
	private GUIStyle factorStyle;
	private GUIStyle nextLevelStyle;
	private GUIStyle unlockedStyle;

	private Rect cscoreRectBig;
	private Rect highscoreRect;
	private Rect factorRect;
	
	private Rect cscoreRect;
	private Rect scoreIconRect;

	private Rect nextLevelRect;
	private Rect nextLevelFrameRect;
	private Rect nextLevelShieldRect;
	private Rect nextLevelTextRect;
	
	private Rect unlockedShieldRect;
	private Rect unlockedShieldTextRect;
	
	public Texture playAgainIcon;	
	private Rect playAgainButtonRect;

	private GameObject child;	
	private GameObject nextTileObject;
	/// <summary>
	/// Key of the tile object now shown; DrawNextTile rebuilds the object only when the wanted key
	/// differs, and Reset clears it to force a fresh fetch.
	/// </summary>
	private string nextTile;

	/// <summary>
	/// World-space points computed once in OnGUI that bound the vertical band the next tile is
	/// scaled to fill, between the high score and the play-again button.
	/// </summary>
	private Vector3 topv;
	private Vector3 bottomv;	
	
	/// <summary>
	/// Layout waits for the first OnGUI call because GUI.skin and style measuring are only usable
	/// inside the GUI pass.
	/// </summary>
	private bool isNotInitialized = true;	
	private int lastFactor = -1;	
	
	/// <summary>
	/// Fraction of a level earned in this round; progress below holds the stored fraction before
	/// the round, and cprogress is their animated sum.
	/// </summary>
	private float currentProgress;	
	
	private int score;
	/// <summary>
	/// cscore is the counted-up score on screen; chighscore is the high score shown, which jumps to
	/// the new score when its pulse starts.
	/// </summary>
	private int cscore;
	private int chighscore;
	
	private float progress;
	private float cprogress;
	private float progressFactor = 6;
	
	private bool isHighScore;
	private bool isLevelDone;
	
	/// <summary>
	/// ctime is seconds of count-up, and lastPST is the count time already covered by tick sounds.
	/// </summary>
	private float ctime;
	private float lastPST;
	
	/// <summary>
	/// Pulse phases run from 0 to 1; a speed of 2 makes each pulse last half a second of repaints.
	/// </summary>
	private float newHighscorePlayProgress;
	private float newHSAnimSpeed = 2.0f;
	
	private float newUnlockedProgress;	
	private float newUnlockedAnimSpeed = 2.0f;
	
	/// <summary>
	/// One-shot flags so each sound plays once per showing; Reset re-arms them.
	/// </summary>
	private bool isNotPlayHighScore = true;	
	private bool isNotPlayExcellent = true;	
	
	private bool isRateEventFired = false;

	public void Awake () {
		c = GameObject.FindGameObjectWithTag("GameController").GetComponent<Controller>();
		leaderboard = GameObject.FindGameObjectWithTag("GameController").GetComponent<Leaderboard>();
		audioController = GameObject.FindGameObjectWithTag("GameController").GetComponent<AudioController>();
		adsController = GameObject.FindGameObjectWithTag("GameController").GetComponent<AdsController>();				
	}

	public void Update() {
		// Escape is also what the Android back key reports.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			audioController.PlayButtonPressed();			
			c.StartNewGame();
		}		
	}
	
	public void Reset() {
		isNotPlayHighScore = true;		
		isNotPlayExcellent = true;
		isRateEventFired = false;
		
		ctime = 0;
		lastPST = 0;
		
		Cache cache = c.GetCache();
		
		nextTile = null;
		// DrawNextTile rescales and reparents the tile, so it is put back to unit scale and the
		// origin before it returns to the cache for reuse.
		if(null != nextTileObject) {
			nextTileObject.transform.localScale = Vector3.one;
			nextTileObject.transform.localPosition = Vector3.zero;
			cache.PutObject(nextTileObject);	
			nextTileObject = null;
		}
		
		UpdateStats();
		
		// The count-up restarts from zero; ctime was zeroed above, so UpdateCurrentScore rebuilds
		// cscore from the start.
		cscore = 0;
	}
	
	/// <summary>
	/// Reads the round's score and progress from the Controller, applies them to GameStats and
	/// persists the result.
	/// </summary>
	private void UpdateStats() {
		currentProgress = c.GetCurrentProgress();
		newHighscorePlayProgress = 0;
		newUnlockedProgress = 0;
		
		score = c.GetScore();
		
		GameStats gs = c.GetGameStats();
				
		chighscore = gs.Highscore;
		
		progress	 = gs.CurrentProgress;
		// Example: stored 0.7 plus round 0.4 gives 1.1, so the level rises and progress restarts
		// at 0, dropping the extra 0.1; stored 0.5 plus 0.3 gives 0.8. A sum of exactly 1 does not
		// level up.
		if((progress + currentProgress) > 1) {
			gs.Level++;
			gs.CurrentProgress = 0;
			isLevelDone = true;			
		} else {
			gs.CurrentProgress += currentProgress;
			isLevelDone = false;
		}
				
		// A strictly higher score is needed. When nothing was recorded before, the new score is
		// shown at once as the high score instead of through the isHighScore pulse.
		if(gs.Highscore < score) {
			if(gs.Highscore == 0) {
				chighscore = score;				
			} else {
				isHighScore = true;
			}
			gs.Highscore = score;															
		} else {
			isHighScore = false;
		}
		
		// Saving first matters: PostNewScore compares the updated Highscore with the last reported
		// one.
		gs.SaveAll();
		leaderboard.PostNewScore();
	}
	
	public void OnGUI() {
		// Margin of one sixtieth of the screen width, recomputed each call because DrawFactor
		// takes it as an argument.
		float statsOffset = Screen.width / 60f;
				
		if(isNotInitialized) {
			isNotInitialized = false;
			
			float playAgainMargin = Screen.width * 0.025f;

			// The icon is scaled to span the screen width minus both margins, keeping its aspect,
			// and sits one margin above the bottom edge.
			float playAgainIconScale = (Screen.width - 2 * playAgainMargin) / playAgainIcon.width;
			playAgainButtonRect = new Rect(playAgainMargin, Screen.height - playAgainMargin - playAgainIcon.height * playAgainIconScale, playAgainIcon.width * playAgainIconScale, playAgainIcon.height * playAgainIconScale);
			
			scoreStyle = new GUIStyle(GUI.skin.label);				
			scoreStyle.fontSize = 100;
			scoreStyle.font = font;
			scoreStyle.normal.textColor = Color.yellow;
			// The size is set by measuring a sample text at size 100 and scaling so it spans the
			// screen: if it measures 500 px on a 1000 px screen, the size becomes 200.
			scoreStyle.fontSize = Mathf.RoundToInt(scoreStyle.fontSize * (Screen.width / scoreStyle.CalcSize(new GUIContent(Texts.Score + ": 999999")).x));

			highScoreStyle = new GUIStyle(GUI.skin.label);				
			highScoreStyle.fontSize = 100;
			highScoreStyle.font = font;
			highScoreStyle.normal.textColor = Color.yellow;
			highScoreStyle.fontSize = Mathf.RoundToInt(highScoreStyle.fontSize * (Screen.width / highScoreStyle.CalcSize(new GUIContent(Texts.Highscore + ": 88888888")).x));

			factorStyle = new GUIStyle(GUI.skin.label);				
			factorStyle.fontSize = 100;
			factorStyle.font = font;
			factorStyle.normal.textColor = Color.yellow;
			// Twenty digits are fitted to the screen width, so one digit takes about a twentieth
			// of it.
			factorStyle.fontSize = Mathf.RoundToInt(factorStyle.fontSize * (Screen.width / (factorStyle.CalcSize(new GUIContent("01234567890123456789")).x)));												
			float height = factorStyle.CalcSize(new GUIContent("1")).y;										
			float lastfactorWidth = factorStyle.CalcSize(new GUIContent(lastFactor.ToString())).x;										
			// Right-aligned against the width of the lastFactor text; DrawFactor moves x again
			// once the factor is known.
			factorRect = new Rect(Screen.width - statsOffset - 2 * lastfactorWidth, statsOffset + height*0.1f, Screen.width, height*2);

			// The remaining-points text starts one line height right of the square star icon.
			cscoreRect = new Rect(statsOffset + height, statsOffset + height*0.1f, Screen.width, height*2);
			scoreIconRect = new Rect(statsOffset, statsOffset, height, height);
			
			// The big score sits one line below the top row, and the high score 1.1 score lines
			// below the big score.
			cscoreRectBig = new Rect(0, factorRect.y + height, Screen.width, Screen.height);
			float scorey	 = scoreStyle.CalcSize(new GUIContent("Score")).y;			
			highscoreRect = new Rect(0, cscoreRectBig.y + scorey * 1.1f, Screen.width, Screen.height);
			float hscorey	 = highScoreStyle.CalcSize(new GUIContent("Scoreg")).y;

			// playmargin is the top of the tile band just under the high score; playOffset is its
			// bottom, one margin above the play-again button.
			float playmargin = highscoreRect.y + hscorey + playAgainMargin;
			float playOffset = playAgainButtonRect.y - playAgainMargin;
			
			// GUI y grows downward from the top while screen coordinates grow upward, hence
			// Screen.height minus each value.
			topv = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height - playmargin, 0));		
			bottomv = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height - playOffset, 0));		
		
			nextLevelStyle = new GUIStyle(scoreStyle);				
			nextLevelStyle.normal.textColor = Color.red;						
			nextLevelStyle.alignment = TextAnchor.MiddleCenter;

			// The shield is 1.1 NextLevel lines tall at the score font size, and the label font is
			// then shrunk to 80 percent.
			float slzso = nextLevelStyle.CalcSize(new GUIContent(Texts.NextLevel)).y * 1.1f;
			nextLevelStyle.fontSize = (int)((float)nextLevelStyle.fontSize * 0.8f);
			
			// Width follows the shield texture's aspect, widened when needed to 1.1 times the
			// label width.
			float nslzso = slzso * ((float)nextLevelShield.width / (float)nextLevelShield.height);
			if(nslzso < nextLevelStyle.CalcSize(new GUIContent(Texts.NextLevel)).x * 1.1f) {
				nslzso = nextLevelStyle.CalcSize(new GUIContent(Texts.NextLevel)).x * 1.1f;
			}
			
			nextLevelShieldRect = new Rect((Screen.width - nslzso) / 2f, playmargin - 0.01f, nslzso, slzso + 0.01f);
			
			nextLevelTextRect = new Rect(nextLevelShieldRect);			
			nextLevelTextRect.x = 0;
			nextLevelTextRect.width = Screen.width;
			nextLevelTextRect.y += nextLevelTextRect.height * 0.1f; 

			// The bar area fills the band under the shield. nextLevelFrameRect keeps the full
			// size, while nextLevelRect's height shrinks as the quad covering the unfilled top
			// part.
			nextLevelRect = new Rect(nextLevelShieldRect.x, nextLevelShieldRect.y + nextLevelShieldRect.height, nextLevelShieldRect.width, playOffset - playmargin - nextLevelShieldRect.height);			
			
			nextLevelFrameRect = new Rect(nextLevelRect);
						
			// Overwritten on every call by UpdateCurrentProgress.
			nextLevelRect.height = (isLevelDone ? 0 : 1 - c.GetGameStats().CurrentProgress) * nextLevelFrameRect.height;			
			
			float unlockedShieldAspect = (float)unlockedShield.width / (float)unlockedShield.height;
			float nextLevelFrameRectAspect = nextLevelFrameRect.width / nextLevelFrameRect.height;			
							
			float unlockedShieldHeight = 1.0f;
			float unlockedShieldWidth = 1.0f;
			
			// Fits the unlocked shield at 80 percent of the limiting side: a 200 by 400 frame
			// (aspect 0.5) with a square shield limits on width, giving 160 by 160.
			if(nextLevelFrameRectAspect > unlockedShieldAspect) {
				unlockedShieldHeight = nextLevelFrameRect.height * 0.8f;
				unlockedShieldWidth = unlockedShieldHeight * unlockedShieldAspect;
			} else {
				unlockedShieldWidth = nextLevelFrameRect.width * 0.8f;
				unlockedShieldHeight = unlockedShieldWidth / unlockedShieldAspect;
			}
						
			unlockedShieldRect = new Rect(nextLevelFrameRect.x + (nextLevelFrameRect.width - unlockedShieldWidth) / 2f , nextLevelFrameRect.y + (nextLevelFrameRect.height - unlockedShieldHeight) / 2f, unlockedShieldWidth, unlockedShieldHeight);
			
			unlockedShieldTextRect = new Rect(unlockedShieldRect);
			// The text area is narrowed to 90 percent, moved right by 5 percent of the new width
			// and down by 3 percent of the height.
			unlockedShieldTextRect.width *= 0.9f;
			unlockedShieldTextRect.y += unlockedShieldTextRect.height * 0.03f; 
			unlockedShieldTextRect.x += unlockedShieldTextRect.width * 0.05f;						
			
			unlockedStyle = new GUIStyle(GUI.skin.label);				
			unlockedStyle.fontSize = 100;
			unlockedStyle.font = font;
			unlockedStyle.alignment = TextAnchor.MiddleCenter;
			unlockedStyle.normal.textColor = Color.blue;			

			// Scales the font so the LevelUnlocked text spans 95 percent of its rectangle's width.
			unlockedStyle.fontSize = Mathf.RoundToInt(unlockedStyle.fontSize * ((unlockedShieldTextRect.width * 0.95f) / unlockedStyle.CalcSize(new GUIContent(Texts.LevelUnlocked)).x));						
		}
				
		// Count-up and bar height are updated before anything is drawn so all elements show the
		// same step.
		UpdateCurrentScore();
		UpdateCurrentProgress();

		OnPlayAgainButton();
		
		DrawCurrentScoreBig();
		DrawHighScore();
		DrawNextTile();						
		DrawCurrentScore();
		DrawFactor(statsOffset);					
	}
	
	private void DrawNextTile() {
		// Once a level was just completed, Level already points at the new level, so its own tile
		// is shown; otherwise the tile of the level after it. With no tile, none of this area is
		// drawn, including the skip button.
		string t = c.GetNewTileController().TileAt(c.GetGameStats().Level + (isLevelDone ? 0 : 1));
		if (null == t) return;
		
		ShowSkipScoreCountingButton();
		
		// The tint is restored at once so later elements draw untinted.
		Color tmpColor = GUI.color;
		GUI.color = ColorChanger.DEFAULT_COLOR;
		GUI.DrawTexture(nextLevelRect, quad);		
		GUI.color = tmpColor;
		
		GUI.DrawTexture(nextLevelFrameRect, frame);
	
		// The tile object is fetched only when the key changes. It is scaled so its height spans
		// topv to bottomv and placed at bottomv.y as a child of this object.
		if(!t.Equals(nextTile)) {
			Cache cache = c.GetCache();

			GameObject o = cache.GetObject(t);
		
			float s = (topv.y - bottomv.y) / o.GetComponent<TileProp>().GetHeight();
	
			o.transform.localScale = new Vector3(s, s, 1);
						
			nextTile = t;
			nextTileObject = o;
			
			nextTileObject.transform.parent = transform;			
			o.transform.localPosition = new Vector3(0, bottomv.y, 0);			
		}
				
		GUI.DrawTexture(nextLevelShieldRect, nextLevelShield);							
		GUI.Label(nextLevelTextRect, Texts.NextLevel, nextLevelStyle);
		
		// The unlocked badge waits until the bar has filled: with stored 0.7 and round 0.4, the
		// height reaches 0 once three quarters of the score has been counted.
		if(isLevelDone && nextLevelRect.height == 0) {
			if(isNotPlayExcellent) {
				isNotPlayExcellent = false;
				audioController.PlayExcellent();	
			}
			
			DrawLevelUnlocked();	
		}		
	}
	
	private void ShowSkipScoreCountingButton() {
		if(GUI.Button(nextLevelFrameRect, string.Empty, GUIStyle.none)) {
			audioController.PlayButtonPressed();
			// Pushes the count-up time so far ahead that the next update clamps cscore to the full
			// score, ending the ticks too.
			ctime = 10000000f;			
		}					
	}

	private void UpdateCurrentScore() {
		// OnGUI runs for each GUI event of a frame (layout, repaint, input); time advances on the
		// repaint alone.
		ctime += Event.current.type == EventType.Repaint ? Time.deltaTime : 0;
							
		// cscore is min(score, 6·t·(1+t)^1.4), an accelerating count: at t = 1 it is about 16, and
		// at t = 5 about 368.
		cscore = (int) Mathf.Round(Mathf.Min((float)score, ctime * progressFactor * Mathf.Pow((1 + ctime), 1.4f)));
						
		if(cscore < score) {
			// The gap between ticks starts at 0.3 s and shrinks as counting goes on, to 0.2 s at 3
			// s and a floor of 0.1 s from 6 s. lastPST advances by one gap per call, so at most
			// one tick plays per call.
			float sndIntv = 0.3f - Mathf.Min(0.2f, lastPST / 30f);						
			if((lastPST + sndIntv) < ctime) {
				audioController.PlayScoreCount();
				lastPST += sndIntv;
			}
		}
	}
	
	private void UpdateCurrentProgress() {
		// The bar grows with the share of score counted: 0.5 + 0.3 × 50/100 = 0.65. A zero score
		// keeps the stored value and avoids dividing by zero.
		cprogress = score == 0 ? progress : (progress + (currentProgress * ((float) cscore / (float) score)));
		
		// Clamped at zero because the sum passes 1 when the level was completed.
		nextLevelRect.height = Mathf.Max(0, 1 - cprogress) * nextLevelFrameRect.height;
	}
	
	private void DrawCurrentScoreBig() {
		string scoreStr = Texts.Score + ": " + score;
		float ssw = scoreStyle.CalcSize(new GUIContent(scoreStr)).x;

		// Positioned by the width of the final score, so the counting text keeps a fixed left edge
		// instead of shifting as digits grow.
		cscoreRectBig.x = (Screen.width - ssw) / 2f;
		GUI.Label(cscoreRectBig, Texts.Score + ": " + cscore, scoreStyle);		
	}
	
	private void DrawHighScore() {
		// The pulse runs only for a new high score, only once counting has finished, and until its
		// phase reaches 1; later calls take the plain branch with chighscore already set.
		if (isHighScore && cscore == score && 1 > newHighscorePlayProgress) {
			if(isNotPlayHighScore) {
				isNotPlayHighScore = false;
				audioController.PlayHighScore();	
			}
						
			chighscore = score;										
			string highscoreStr = Texts.Highscore + ": " + chighscore;
		
			float hssw = highScoreStyle.CalcSize(new GUIContent(highscoreStr)).x;			
					
			newHighscorePlayProgress += Event.current.type == EventType.Repaint ? Time.deltaTime * newHSAnimSpeed : 0;
				
			float fontFactor = 1;			
			
			// fontFactor rises linearly from 1 to 1.2 over the first half of the phase and falls
			// back over the second.
			if(0.5f > newHighscorePlayProgress) {
				fontFactor = Mathf.Lerp(1f, 1.2f, newHighscorePlayProgress * 2);
			} else {
				fontFactor = Mathf.Lerp(1.2f, 1f, (newHighscorePlayProgress - 0.5f) * 2);
			}			
			
			hssw *= fontFactor;
			
			GUIStyle hsss = new GUIStyle(highScoreStyle);
			hsss.fontSize = Mathf.RoundToInt(hsss.fontSize * fontFactor);
			
			Rect hsrb = new Rect(highscoreRect);
			hsrb.x = (Screen.width - hssw) / 2f;
			
			float highScoreBigHeight = hsss.CalcSize(new GUIContent(highscoreStr)).y;
			float highScoreSmallHeight = highScoreStyle.CalcSize(new GUIContent(highscoreStr)).y;
			
			// Moves up by half the extra height so the enlarged text stays centred on its normal
			// line.
			hsrb.y = highscoreRect.y - ((highScoreBigHeight - highScoreSmallHeight) / 2f);
			
			GUI.Label(hsrb, highscoreStr, hsss);
		} else {
			string highscoreStr = Texts.Highscore + ": " + chighscore;
		
			float hssw = highScoreStyle.CalcSize(new GUIContent(highscoreStr)).x;
			
			highscoreRect.x = (Screen.width - hssw) / 2f;						
			GUI.Label(highscoreRect, highscoreStr, highScoreStyle);
		}		
	}
	
	private void DrawCurrentScore() {
		GUI.Label(scoreIconRect, star);
		// Shows the points still to be counted, reaching 0 once the count-up ends.
		GUI.Label(cscoreRect, Mathf.Max(0f, (float)(score - cscore)).ToString(), factorStyle);		
	}

	private void DrawLevelUnlocked() {
		// Plays the same half-second 1 to 1.2 to 1 pulse as the high score, growing the text and
		// shield rectangles around their centres.
		if(1 > newUnlockedProgress) {
			newUnlockedProgress += Event.current.type == EventType.Repaint ? Time.deltaTime * newUnlockedAnimSpeed : 0;
						
			float fontFactor = 1;			
			
			if(0.5f > newUnlockedProgress) {
				fontFactor = Mathf.Lerp(1f, 1.2f, newUnlockedProgress * 2);
			} else {
				fontFactor = Mathf.Lerp(1.2f, 1f, (newUnlockedProgress - 0.5f) * 2);
			}			
			
			Rect ussrb = new Rect(unlockedShieldTextRect);	
			ussrb.width = ussrb.width * fontFactor;
			ussrb.x -= (ussrb.width - unlockedShieldTextRect.width) / 2f;
			ussrb.height = ussrb.height * fontFactor;
			ussrb.y -= (ussrb.height - unlockedShieldTextRect.height) / 2f;

			GUIStyle unstyle = new GUIStyle(unlockedStyle);
			unstyle.fontSize = Mathf.RoundToInt(unstyle.fontSize * fontFactor);
							
			Matrix4x4 mtrx = GUI.matrix;
			
			// The text is drawn rotated 30 degrees around the shield centre; the matrix is saved
			// and restored so the rotation affects this label alone.
			GUIUtility.RotateAroundPivot(-30, new Vector2(unlockedShieldRect.x + unlockedShieldRect.width / 2f, unlockedShieldRect.y + unlockedShieldRect.height / 2f));
			GUI.Label(ussrb, Texts.LevelUnlocked, unstyle);					
			
			GUI.matrix = mtrx;

			Rect ussfg = new Rect(unlockedShieldRect);						
			ussfg.width = ussfg.width * fontFactor;
			ussfg.x -= (ussfg.width - unlockedShieldRect.width) / 2f;
			ussfg.height = ussfg.height * fontFactor;
			ussfg.y -= (ussfg.height - unlockedShieldRect.height) / 2f;
			GUI.DrawTexture(ussfg, unlockedShield);
		} else {
			// After the pulse, one UniRate event per showing is logged, and only above level 10.
			if(!isRateEventFired) {
				isRateEventFired = true;
				if(c.GetGameStats().Level > 10) {
					UniRate.Instance.LogEvent(true);
				}
			}			
			
			Matrix4x4 mtrx = GUI.matrix;
			
			GUIUtility.RotateAroundPivot(-30, new Vector2(unlockedShieldRect.x + unlockedShieldRect.width / 2f, unlockedShieldRect.y + unlockedShieldRect.height / 2f));
			GUI.Label(unlockedShieldTextRect, Texts.LevelUnlocked, unlockedStyle);
			
			GUI.matrix = mtrx;
									
			GUI.DrawTexture(unlockedShieldRect, unlockedShield);
		}
	}

	private void DrawFactor(float statsOffset) {
		string factorStr = "x" + c.GetScoreFactor().ToString();
		
		// When the factor differs from lastFactor, the label is right-aligned one margin from the
		// screen edge using its measured width.
		if(lastFactor != c.GetScoreFactor()) {
			float fw = factorStyle.CalcSize(new GUIContent(factorStr)).x;
			factorRect.x = Screen.width - statsOffset - fw;
		}
		
		GUI.Label(factorRect, factorStr, factorStyle);
	}		
	
	private void OnPlayAgainButton() {
		GUI.DrawTexture(playAgainButtonRect, playAgainIcon);
		// An unstyled button over the icon makes the whole texture clickable.
		if(GUI.Button(playAgainButtonRect, string.Empty, GUIStyle.none)) {
			audioController.PlayButtonPressed();
			
			c.StartNewGame();
			
			if(GAME_OVER_ADS_PROBABILITY > UnityEngine.Random.value) {
				adsController.ShowAd();
			}
		}
	}
}
