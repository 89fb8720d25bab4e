/*
 * Draws the score beside a star at top left and the multiplier "xN" right-aligned at top right.
 * Font size and layout are fixed on the first call, from inside OnGUI. The multiplier label is
 * re-aligned when its value differs from lastFactor.
 */
using UnityEngine;

public class ScoreView : MonoBehaviour {
	private GUIStyle scoreStyle;

	public Font scoreFont;	
	public Texture star;
	private Rect scoreRect;
	private Rect scoreIconRect;
	private Rect factorRect;
	private Controller c;
	
	private int lastFactor = -1;
	private bool isNotInit = true;
	
	public void Awake() {
		c = GameObject.FindGameObjectWithTag("GameController").GetComponent<Controller>();
	}
	
	public void DrawGUI()
	{		
		float p = Screen.width / 60f;
		if (isNotInit) {
			isNotInit = false;
			scoreStyle = new GUIStyle(GUI.skin.label);
			scoreStyle.fontSize = 100;	
			scoreStyle.font = scoreFont;
			scoreStyle.normal.textColor = Color.yellow;	
			// Scales the font so a 20-digit string spans the screen width. That string's height
			// sets the star's side, and the score text starts just right of the star.
			float maxRatio = Screen.width / scoreStyle.CalcSize(new GUIContent("01234567890123456789")).x;
			scoreStyle.fontSize = Mathf.RoundToInt(scoreStyle.fontSize * maxRatio);
			
			float maxSize = scoreStyle.CalcSize(new GUIContent("01234567890123456789")).y;
			scoreRect = new Rect(p + (maxSize), p + (maxSize * 0.1f), Screen.width, maxSize * 2);
			
			float fsize = scoreStyle.CalcSize(new GUIContent(lastFactor.ToString())).x;
			factorRect = new Rect(Screen.width - p - (2 * fsize), scoreRect.y, Screen.width, scoreRect.height);			

			scoreIconRect = new Rect(p, p, maxSize, maxSize);
		}

		GUI.Label(scoreIconRect, star);
		GUI.Label(scoreRect, c.GetScore().ToString(), scoreStyle);
		
		string n = "x" + c.GetScoreFactor().ToString();
		// Right-aligns by text width: on a 600-pixel screen p is 10, so a 60-pixel "x3" lands at x
		// 530.
		if (lastFactor != c.GetScoreFactor()) {
			float nm = scoreStyle.CalcSize(new GUIContent(n)).x;
			factorRect.x = Screen.width - p - nm;
		}
		GUI.Label(factorRect, n, scoreStyle);
	}
}
