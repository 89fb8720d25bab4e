/*
 * Draws a pause bar that slides up from the bottom of the screen, with sound, music, leaderboard,
 * remove-ads, Facebook and info buttons, plus an info dialog. MainGUI calls DrawGUI from OnGUI and
 * sets the slide direction with ShowAnim and HideAnim. Each repaint moves the bar toward that end,
 * and MustDeactivate reports when it is fully hidden. Layout and font sizes are computed on the
 * first DrawGUI call, because GUI calls only work inside OnGUI.
 */
using System;
using UnityEngine;

using Facebook;

public class PauseMenuGui : MonoBehaviour
{
	public GoogleAnalyticsV3 googleAnalytics;
	public bool AMAZON_STORE;
	public bool SLIDE_ME_STORE;

	private Leaderboard leaderboard;
	private AudioController audioController;
	private PlayerController player;
	private Controller c;
	
	// Fonts
	public Font font;
	private GUIStyle CBStyle, infoStyle;
	
	// Textures
	public Texture soundIcon;
	public Texture soundOffIcon;
	public Texture musicIcon;
	public Texture musicOffIcon; 
	public Texture leaderboardIcon;
	public Texture infoIcon;
	public Texture closeIcon;
	public Texture closeButtonBGIcon;
	public Texture removeAds;
	public Texture fbIcon;
	public Texture infoDialogBG;
	public Texture infoDialogBorder; 
	public Texture bg;
	
	// Menu buttons
	private Rect bgRect;
	private Rect soundButtonRect, musicButtonRect, leaderboardButtonRect, removeAdsButtonRect, infoButtonRect, fbButtonRect;
	
	// Info dialog
	private Rect IDRect;
	private Rect IDTextRect;
	private Rect IDCloseButtonRect;
	private Rect IDCloseTextButtonRect;
	private Rect IDCloseTextButtonLabelRect;
	private bool isInfoDialogVisible = false;
	
	/// <summary>
	/// outyr and inyr are the background's hidden and shown y; outyb and inyb are the buttons'
	/// hidden and shown y. DrawGUI clamps movement between them.
	/// </summary>
	private float outyr;
	private float outyb;
	private float inyr;
	private float inyb;
	
	private bool isHiding = false;
	private float hideSpeed = 3; // 3 = 1/3 seconds to hide the hole screen
	private bool isNotInit = true;
	
	/// <summary>
	/// Starts at zero, so the first Update while shown plays the prompt at once, then every ten
	/// seconds.
	/// </summary>
	private float timeOut;
	
	/// <summary>
	/// Needs an object tagged GameController with Leaderboard, AudioController and Controller, and
	/// one tagged Player with PlayerController.
	/// </summary>
	public void Awake() {
		isFBInitializing = false;
		leaderboard = GameObject.FindGameObjectWithTag("GameController").GetComponent<Leaderboard>();
		audioController = GameObject.FindGameObjectWithTag("GameController").GetComponent<AudioController>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		c = GameObject.FindGameObjectWithTag("GameController").GetComponent<Controller>();
	}
	
	public void Update() {
		if (!isHiding) {
			timeOut -= Time.deltaTime;
			if (0 >= timeOut) {
				timeOut = 10;
				audioController.PlayTouchMe();
			}
		}
		
		// Close Info Dialog
		if (Input.GetMouseButtonDown(0) && !IDRect.Contains(Input.mousePosition)) {
			HideInfoDialog();
		}
		if (isInfoDialogVisible && Input.GetKeyDown(KeyCode.Escape)) {
			HideInfoDialog();
		}
	}
	
	/// <summary>
	/// Clearing the player's flag lets PlayerController accept touches and Escape again.
	/// </summary>
	private void HideInfoDialog() {
		isInfoDialogVisible = false;
		player.IsDialogVisible = false;
	}

	public void DrawGUI()
	{
		// The bar is a tenth of screen height, buttons 60% of that, padding 20%. On an
		// 800-pixel-high screen: scale 80, s 48, p 16, so the bar sits at y 720 when shown and 800
		// when hidden. Left buttons start at x 16 in 64-pixel steps.
		if (isNotInit) {
			isNotInit = false;
			float scale = Screen.height / 10f;
			float s = scale * 0.6f;
			float p = scale * 0.2f;
			
			outyr = Screen.height;
			outyb = Screen.height + p;
			
			inyr = Screen.height - scale;
			inyb = Screen.height - scale + p;
			
			bgRect = new Rect(0, inyr, Screen.width, scale);
			soundButtonRect = new Rect(p, inyb, s, s);
			musicButtonRect = new Rect(soundButtonRect.x + s + p, soundButtonRect.y, s, s);
			leaderboardButtonRect = new Rect(musicButtonRect.x + s + p, musicButtonRect.y, s, s);
			removeAdsButtonRect = new Rect(leaderboardButtonRect.x + s + p, leaderboardButtonRect.y, s, s);
			infoButtonRect = new Rect(Screen.width - p - s, soundButtonRect.y, s, s);
			fbButtonRect = new Rect(infoButtonRect.x - p - s, infoButtonRect.y, s, s);
			InitInfoDialog();
		}
		
		// Each frame's repaint moves everything by the bar height times hideSpeed times deltaTime,
		// clamped to the shown or hidden position.
		float deltaY = outyr - inyr;
		float bgY = bgRect.y;
		float ry = soundButtonRect.y;
		// OnGUI runs several times a frame, so only the Repaint pass moves the bar. With scale 80,
		// hideSpeed 3 and 60 fps, that is 4 pixels a frame, which crosses the bar in a third of a
		// second.
		float deltaYPerFrame = Event.current.type == EventType.Repaint ? Time.deltaTime * hideSpeed * deltaY : 0;
		if (isHiding) {
			bgY += deltaYPerFrame;
			ry += deltaYPerFrame;
			if (bgY > outyr)
				bgY = outyr;
			if (ry > outyb)
				ry = outyb;
		} else {
			bgY -= deltaYPerFrame;
			ry -= deltaYPerFrame;
			if (bgY < inyr)
				bgY = inyr;
			if (ry < inyb)
				ry = inyb;
		}
		bgRect.y = bgY;
		soundButtonRect.y = ry;
		musicButtonRect.y = ry;
		leaderboardButtonRect.y = ry;
		removeAdsButtonRect.y = ry;
		fbButtonRect.y = ry;
		infoButtonRect.y = ry;
		
		
		// Only the background takes the shared ColorChanger tint; restoring GUI.color keeps the
		// buttons untinted.
		Color c = GUI.color;
		GUI.color = ColorChanger.c;
		GUI.DrawTexture(bgRect, bg);
		GUI.color = c;
		SoundButton();
		MusicButton();
		// These buttons appear only on a carrier or local network; remove-ads also needs the free
		// version.
		if (IsInternetReachable()) {
			LeaderboardButton();
			if (this.c.IsFreeVersion())
				RemoveAdsButton();
			FBButton();
		}
		InfoButton();
		
		if (isInfoDialogVisible)
			InfoDialog();
	}
	
	private bool IsInternetReachable() {
		return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
			Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
	}
	
	/// <summary>
	/// The dialog spans the width less 1/30 of it on each side, is half the width tall, and is
	/// centred vertically. The close icon is a tenth of the dialog height, inset 1/60 of the width
	/// from the corner.
	/// </summary>
	private void InitInfoDialog() {
		float p = Screen.width / 30f;
		float w = Screen.width / 2f;
		IDRect = new Rect(p, (Screen.height - w) / 2f, Screen.width - (p * 2), w);
		
		float tp = Screen.width / 60f;
		float tw = IDRect.height / 10f;
		IDCloseButtonRect = new Rect(Screen.width - p - tp - tw, IDRect.y + tp, tw, tw);
		
		CBStyle = new GUIStyle(GUI.skin.label);
		CBStyle.fontSize = 100;	
		CBStyle.font = font;
		CBStyle.normal.textColor = Color.white;
		// The text is measured at size 100 and rescaled to span a sixth of the width. If "Close"
		// measured 200 pixels on a 600-pixel screen, the ratio would be 0.5 and the size 50.
		float maxRatio = Screen.width / (6 * CBStyle.CalcSize(new GUIContent(Texts.Close)).x);
		CBStyle.fontSize = Mathf.RoundToInt(CBStyle.fontSize * maxRatio);
				
		float h = CBStyle.CalcSize(new GUIContent(Texts.Close)).x;
		float ch = CBStyle.CalcSize(new GUIContent(Texts.Close)).y;
		// The button is at least half as tall as the text is wide, and the label is pushed down
		// inside it by (chm - ch) / 2.3. The rect is screen-sized so the label is not clipped.
		float chm = Mathf.Max(ch, h / 2f);
		IDCloseTextButtonLabelRect = new Rect((Screen.width - h) / 2f, IDRect.y + IDRect.height - chm - (tp * 2), Screen.width, Screen.height) ;
		IDCloseTextButtonRect = new Rect(IDCloseTextButtonLabelRect.x - tp, IDCloseTextButtonLabelRect.y - tp, h + (2 * tp), chm + tp);		
		
		IDCloseTextButtonLabelRect.y += ((chm - ch) / 2.3f);
		
		IDTextRect = new Rect(p * 4, IDCloseButtonRect.y + IDCloseButtonRect.height + tp, Screen.width, Screen.height);
		
		infoStyle = new GUIStyle(CBStyle);
		maxRatio = (Screen.width - (4 * p)) / (1.8f * infoStyle.CalcSize(new GUIContent(Texts.Copyright)).x);
		infoStyle.fontSize = Mathf.RoundToInt(infoStyle.fontSize * maxRatio);
	}
	
	private void InfoDialog() {
		Color c = GUI.color;
		GUI.color = ColorChanger.c;
		GUI.DrawTexture(IDRect, infoDialogBG);
		GUI.color = c;
		GUI.DrawTexture(IDRect, infoDialogBorder);
		
		GUI.DrawTexture(IDCloseButtonRect, closeIcon);
		if (GUI.Button(IDCloseButtonRect, string.Empty, GUIStyle.none)) {
			audioController.PlayButtonPressed();
			HideInfoDialog();
		}
		
		GUI.DrawTexture(IDCloseTextButtonRect, closeButtonBGIcon);
		GUI.Label(IDCloseTextButtonLabelRect, Texts.Close, CBStyle);
		if (GUI.Button(IDCloseTextButtonRect, string.Empty, GUIStyle.none)) {
			audioController.PlayButtonPressed();
			HideInfoDialog();
		}
		
		GUI.Label(IDTextRect, Texts.Copyright + "\n\n" + Texts.MusicBy, infoStyle);
	}
	
	/// <summary>
	/// Each button is a texture with an empty, style-less GUI.Button over the same rect that only
	/// detects the press.
	/// </summary>
	private void SoundButton() {
		if (audioController.IsSoundOn()) {
			GUI.DrawTexture(soundButtonRect, soundIcon);
		} else {
			GUI.DrawTexture(soundButtonRect, soundOffIcon);
		}
		if (GUI.Button(soundButtonRect, string.Empty, GUIStyle.none)) {
			audioController.PlayButtonPressed();
			audioController.TurnSoundOn(!audioController.IsSoundOn());
			audioController.PlayButtonPressed();
		}
	}
	
	private void MusicButton() {
		if (audioController.IsMusicOn()) {
			GUI.DrawTexture(musicButtonRect, musicIcon);
		} else {
			GUI.DrawTexture(musicButtonRect, musicOffIcon);
		}
		if (GUI.Button(musicButtonRect, string.Empty, GUIStyle.none)) {
			audioController.PlayButtonPressed();
			audioController.TurnMusicOn(!audioController.IsMusicOn());
		}
	}
	
	/// <summary>
	/// A default DateTime lies far in the past, so the first press always opens the leaderboard.
	/// Later presses within five seconds only log and click. In demo mode the icon cannot be
	/// pressed.
	/// </summary>
	private DateTime lastLBTime = new DateTime();
	private void LeaderboardButton() {
		GUI.DrawTexture(leaderboardButtonRect, leaderboardIcon);
		if (!c.isDemoMode && GUI.Button(leaderboardButtonRect, string.Empty, GUIStyle.none)) {
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Pause Menu").SetEventAction("Show Leaderboard triggered"));
			audioController.PlayButtonPressed();
			DateTime now = DateTime.Now;
			if (5 < (now - lastLBTime).TotalSeconds) {
				leaderboard.ShowTheLeaderboard();
				lastLBTime = now;
			}
		}
	}
	
	/// <summary>
	/// Hidden entirely when SLIDE_ME_STORE is set; otherwise AMAZON_STORE picks which of two store
	/// pages opens.
	/// </summary>
	private void RemoveAdsButton() {
		if (!SLIDE_ME_STORE) {
			GUI.DrawTexture(removeAdsButtonRect, removeAds);
		        if (GUI.Button(removeAdsButtonRect, string.Empty, GUIStyle.none)) {
				googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory("Pause Menu").SetEventAction("Remove Ads Triggered"));
				audioController.PlayButtonPressed();
				if (AMAZON_STORE) {
					Application.OpenURL ("http://www.amazon.com/gp/mas/dl/android?p=com.dravodex.followtheline");
				} else {
					Application.OpenURL ("market://details?id=com.dravodex.followtheline");
				}
			}
		}
	}
	
	private void InfoButton() {
		GUI.DrawTexture (infoButtonRect, infoIcon);
	        if (GUI.Button (infoButtonRect, string.Empty, GUIStyle.none)) {
			googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory("Pause Menu").SetEventAction("Show Info Dialog"));
			audioController.PlayButtonPressed();
			isInfoDialogVisible = true;
			player.IsDialogVisible = true;
		}
	}
	
	/// <summary>
	/// isFBInitializing and isFBLogingIn make presses return early while a call is pending.
	/// isFBNotInitialized stays true until the first init and is set back by OnHideUnity.
	/// </summary>
	private bool isFBInitializing;
	private bool isFBLogingIn;
	private bool isFBNotInitialized = true;
	
	/// <summary>
	/// The first press initialises the SDK, and OnInitComplete then logs in or posts. Later presses
	/// log in if needed or post directly. Analytics is logged before the busy check.
	/// </summary>
	private void FBButton() {
		GUI.DrawTexture (fbButtonRect, fbIcon);
	        if (GUI.Button (fbButtonRect, string.Empty, GUIStyle.none)) {
			googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory("Pause Menu").SetEventAction("Share on Facebook"));
			if (isFBInitializing || isFBLogingIn)
				return;
					
			if (isFBNotInitialized) {
				isFBInitializing = true;
				CallFBInit();
			} else if (!FB.IsLoggedIn) {
				CallFBLogin();
			} else {
				PostHSToFB();
			}
			
		}
	}
	
	private void LogCallback(FBResult response) { 
		Debug.Log(response.Text);
	}
	
	/// <summary>
	/// Uses the no-score text when the high score is 0; otherwise a score of 42 gives
	/// FBFeedScorePre + 42 + FBFeedScorePost.
	/// </summary>
	private void PostHSToFB() {
		if (FB.IsLoggedIn) {
			String s = c.GetGameStats().Highscore == 0 ? Texts.FBFeedNoScore :
				Texts.FBFeedScorePre + c.GetGameStats().Highscore + 
					Texts.FBFeedScorePost;
			FB.Feed(string.Empty, "https://play.google.com/store/apps/details?id=com.dravodex.followthelinefree", Texts.FBFeedLinkName, Texts.FBFeedLinkCap, s, "http://www.dravodex.com/followtheline/icon_256.png", string.Empty, string.Empty, string.Empty, string.Empty, null, LogCallback);
		}
	}
	
	private void CallFBInit()
	{
		// Cleared before the call so another press cannot start a second init.
		isFBNotInitialized = false;
	    	FB.Init(OnInitComplete, OnHideUnity, null);
	}
	
	private void OnInitComplete()
	{
		isFBInitializing = false;
	    Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		if (!FB.IsLoggedIn) {
			isFBLogingIn = true;
			CallFBLogin();
		} else {
			PostHSToFB();
		}
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		// The next press runs FB.Init again.
		isFBNotInitialized = true;
	    Debug.Log("Is game showing? " + isGameShown);
	}
	
	private void CallFBLogin()
	{
	    FB.Login("", LoginCallback);
	}
	
	/// <summary>
	/// Clears the login flag on every outcome; only a logged-in result logs the user id and posts.
	/// </summary>
	void LoginCallback(FBResult result)
	{
		Debug.Log ("res err: " + result.Error);
		isFBLogingIn = false;
	    	if (result.Error != null)
	        	Debug.Log ("Error Response:\n" + result.Error);
	    	else if (!FB.IsLoggedIn)
	    	{
	        	Debug.Log ("Login cancelled by Player");
	    	} else {
				googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory("Pause Menu").SetEventAction("Logged in to Facebook: " + FB.UserId));
	    	    PostHSToFB();
		        Debug.Log ("Login was successful!");
			}
	}
		
	public void HideAnim() {
		isHiding = true;
	}
	
	public void ShowAnim() {
		isHiding = false;
	}
	
	/// <summary>
	/// Exact equality holds because DrawGUI's clamp assigns outyr itself; MainGUI then deactivates
	/// the object.
	/// </summary>
	public bool MustDeactivate() {
		return bgRect.y == outyr;
	}
}
