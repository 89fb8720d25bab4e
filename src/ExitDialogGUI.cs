/*
 * Shows a modal exit dialog through immediate-mode GUI: ShowExitDialog makes it visible and flags
 * the player controller, DrawGUI lays out and draws it, and Update closes it on Escape or a click
 * outside it. Its exit button logs an analytics event, flushes and disposes the tracker, then
 * quits the application.
 */
using UnityEngine;

public class ExitDialogGUI : MonoBehaviour {

	private PlayerController player;

	private AudioController audioController;

	public GoogleAnalyticsV3 googleAnalytics;

	public Font font;

	GUIStyle CBStyle;
	GUIStyle infoStyle;

	public Texture closeIcon;
	public Texture closeButtonBGIcon;
	public Texture exitDialogBG;
	public Texture exitDialogBorder;

	private Rect EDRect;
	private Rect EDTextRect;
	private Rect EDCloseButtonRect;
	private Rect EDCloseTextButtonRect;
	private Rect EDCloseTextButtonLabelRect;

	private bool isExitDialogVisible = false;

	private bool isJustShown;

	private bool isNotInit = true;

	public void Awake() {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		audioController = GameObject.FindGameObjectWithTag("GameController").GetComponent<AudioController>();
	}

	// Update is called once per frame
	public void Update () {
		// isJustShown ignores Escape in the frame the dialog was shown, and is cleared at the end
		// of every Update.
		if (isExitDialogVisible && Input.GetKeyDown(KeyCode.Escape) && !isJustShown) {
			HideExitDialog();
		}

		if (Input.GetMouseButtonDown (0) && !EDRect.Contains(Input.mousePosition)) {
			HideExitDialog();
		} 
		isJustShown = false;
	}

	void HideExitDialog() {
		player.IsDialogVisible = false;
		isExitDialogVisible = false;
	}

	public void ShowExitDialog() {
		isJustShown = true;
		player.IsDialogVisible = true;
		isExitDialogVisible = true;
		audioController.PlayButtonPressed();
	}

	public void DrawGUI() {
		// Layout is computed once, on the first call, from the screen size; it reads GUI.skin, so
		// DrawGUI must run during GUI drawing.
		if (isNotInit) {
			isNotInit = false;
			float margin = Screen.width/30f;
			float whSize = Screen.width/2f;
			// Full width less margins, half the screen width high and centred vertically; e.g.
			// width 600 gives margin 20 and a 560 × 300 rect.
			EDRect = new Rect(margin,(Screen.height -whSize)/2, Screen.width - 2 * margin, whSize);
			
			float innerMargin = Screen.width/60f;
			float buttonCandidateMax = EDRect.height/10f;
			
			EDCloseButtonRect = new Rect(Screen.width - margin - innerMargin - buttonCandidateMax, EDRect.y + innerMargin, buttonCandidateMax, buttonCandidateMax);
			
			CBStyle = new GUIStyle(GUI.skin.label);
			CBStyle.fontSize = 100;
			CBStyle.font = font;
			CBStyle.normal.textColor = Color.white;

			// Scales the font so the Exit label is one sixth of the screen wide; e.g. a 200-pixel
			// label at size 100 on a 600-pixel screen gives size 50.
			float resizeFactor = Screen.width/(6 * CBStyle.CalcSize (new GUIContent (Texts.Exit)).x);
			CBStyle.fontSize = Mathf.RoundToInt (CBStyle.fontSize * resizeFactor);
			
			float CBtextWidth = CBStyle.CalcSize (new GUIContent (Texts.Exit)).x;
			float CBtextHeigth = CBStyle.CalcSize (new GUIContent (Texts.Exit)).y;
			// The button is at least as tall as the text and half its width.
			float CBbtnHeigth = Mathf.Max (CBtextHeigth, CBtextWidth / 2);
			EDCloseTextButtonLabelRect = new Rect ((Screen.width - CBtextWidth) / 2f, EDRect.y + EDRect.height - CBbtnHeigth - 2 * innerMargin, Screen.width, Screen.height);
			EDCloseTextButtonRect = new Rect (EDCloseTextButtonLabelRect.x - innerMargin, EDCloseTextButtonLabelRect.y - innerMargin, CBtextWidth + 2 * innerMargin, CBbtnHeigth + innerMargin); 

			// Moves the label down so it sits centred in the taller button.
			EDCloseTextButtonLabelRect.y += (CBbtnHeigth - CBtextHeigth) / 2.3f;			

			EDTextRect = new Rect (margin * 4, EDCloseButtonRect.y + EDCloseButtonRect.height + innerMargin * 2f, Screen.width - 8 * margin, Screen.height);
			
			infoStyle = new GUIStyle(CBStyle);
			// Scales the info text so its single-line width becomes the available width divided by
			// 0.6.
			resizeFactor = (Screen.width - 8 * margin) / (0.6f * infoStyle.CalcSize(new GUIContent(Texts.ExitWindowText)).x);
			infoStyle.fontSize = Mathf.RoundToInt(infoStyle.fontSize * resizeFactor);

		}
		if (isExitDialogVisible) {
			ExitDialog();
		} 
	}

	private void ExitDialog() {
		Color c = GUI.color;
		// Only the background is tinted; the colour is restored before the border.
		GUI.color = ColorChanger.c; 
		GUI.DrawTexture (EDRect, exitDialogBG);
		GUI.color = c;
		GUI.DrawTexture (EDRect, exitDialogBorder);

		GUI.DrawTexture (EDCloseButtonRect, closeIcon);
		// Invisible buttons take clicks over the textures drawn under them.
		if (GUI.Button (EDCloseButtonRect, "", GUIStyle.none)) {
			audioController.PlayButtonPressed();
			HideExitDialog();
		}


		GUI.DrawTexture(EDCloseTextButtonRect, closeButtonBGIcon);
		GUI.Label(EDCloseTextButtonLabelRect, Texts.Exit, CBStyle);
		if (GUI.Button (EDCloseTextButtonRect, "", GUIStyle.none)) {
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Exit Dialog").SetEventAction("Exit the Game"));
			audioController.PlayButtonPressed();
			googleAnalytics.DispatchHits();
			googleAnalytics.Dispose();
			Application.Quit();
		}

		GUI.Label (EDTextRect, Texts.ExitWindowText, infoStyle);
	}
}
