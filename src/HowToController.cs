/*
 * Shows three instruction labels until the game starts. DrawGUI is not a Unity message, so it
 * draws only when another component calls it during its own GUI pass. Styles and rectangles are
 * built on the first call.
 */
using UnityEngine;

public class HowToController : MonoBehaviour {
	private Controller c;
	
	public Font font;	
	
	private GUIStyle smallLeftTextStyle;
	private GUIStyle smallRightTextStyle;
	private GUIStyle bigTextStyle;
	
	private Rect holdTheLineRect;	
	private Rect keepToMoveRect;
	private Rect touchMeRect;	
	
	private bool isNotInitialized = true;
	
	public void Awake() {
		c = GameObject.FindGameObjectWithTag("GameController").GetComponent<Controller>();		
	}

	public void DrawGUI() {
		if(!c.IsGameStarted()) {
			if(isNotInitialized) {
				isNotInitialized = false;
				
				smallLeftTextStyle = new GUIStyle(GUI.skin.label);				
				smallLeftTextStyle.fontSize = 100;
				smallLeftTextStyle.font = font;
				smallLeftTextStyle.normal.textColor = Color.yellow;
				// The small font is scaled so StayOnTheLine spans half the screen width.
				smallLeftTextStyle.fontSize = Mathf.RoundToInt(smallLeftTextStyle.fontSize * (Screen.width / (2f * smallLeftTextStyle.CalcSize(new GUIContent(Texts.StayOnTheLine)).x)));
				smallRightTextStyle = new GUIStyle(smallLeftTextStyle);
				smallRightTextStyle.alignment = TextAnchor.UpperRight;
				
				bigTextStyle = new GUIStyle(smallLeftTextStyle);
				bigTextStyle.alignment = TextAnchor.UpperCenter;
				bigTextStyle.normal.textColor = Color.blue;
				// Starts from the small size, then scales so TouchMe spans a third of the screen
				// width.
				bigTextStyle.fontSize = Mathf.RoundToInt(bigTextStyle.fontSize * (Screen.width / (3f * bigTextStyle.CalcSize(new GUIContent(Texts.TouchMe)).x)));
				
				float textHeight = smallLeftTextStyle.CalcSize(new GUIContent(Texts.StayOnTheLine)).y;
				
				float statsOffset = Screen.width / 60f;
				
				// The left label ends one text line above the vertical centre; the right one fills
				// the right three sevenths, ending one margin from the edge.
				holdTheLineRect = new Rect(statsOffset, Screen.height / 2f - textHeight, Screen.width * 3 / 7f, Screen.height);
				keepToMoveRect = new Rect(Screen.width * 4 / 7f, holdTheLineRect.y, holdTheLineRect.width - statsOffset, Screen.height);
				
				// The big prompt is centred across the full width, 60 percent of the way down.
				touchMeRect = new Rect(0, Screen.height * 6 / 10f, Screen.width, Screen.height);
			}			
                        
			GUI.Label(holdTheLineRect, Texts.StayOnTheLine, smallLeftTextStyle);                        
			GUI.Label(keepToMoveRect, Texts.KeepTouching, smallRightTextStyle);            
			GUI.Label(touchMeRect, Texts.TouchMe, bigTextStyle);
		}
	}
}
