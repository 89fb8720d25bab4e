/*
 * Tints this sprite with the static colour c. Each frame c drifts toward the target colors[tc],
 * and the target moves to the next entry once c gets close. While the player's game is over, c is
 * set to red. ResetColor goes back to the default colour, with index 1 as the next target.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {

	private PlayerController pc;
	
	private float changeColorInSeconds = 15;

	private static Color lightOrange = new Color(0.99f, 0.64f, 0.3f);
	private static Color lightBlue = new Color(0f, 0.8f, 1f);
	private static Color lightGreen = new Color(0.82f, 0.93f, 0.35f);
	private static Color lightMagenta = new Color(1f, 0.35f, 0.81f);

	public static Color DEFAULT_COLOR = lightBlue;
	/// <summary>
	/// Static, so every ColorChanger reads and changes the same colour, and it keeps its value
	/// until ResetColor runs.
	/// </summary>
	public static Color c = DEFAULT_COLOR;

	private static Color[] colors = new Color[] {
		lightBlue, 
		lightMagenta, 
		lightOrange, 
		lightGreen 
	};

	/// <summary>
	/// Starts at 1 because index 0 is the default colour that c already has; the first target is
	/// the next one.
	/// </summary>
	private int tc = 1;

	/// <summary>
	/// Steps to the next colour in order and wraps to index 0 after the last.
	/// </summary>
	private void SetNextColor() {
		tc ++;
		if (tc >= colors.Length) {
			tc = 0;
		}
	}

	public void ResetColor() {
		tc = 1;
		c = DEFAULT_COLOR;
		GetComponent<SpriteRenderer> ().color = c;
	}
	
	public void Awake() {
		pc = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController> ();
		GetComponent<SpriteRenderer> ().color = c;
	}

	private void Update () {
		if (pc.IsGameOver ()) {
			c = Color.red;
		} else {
			// With t = deltaTime / 15, c moves about 1/15 of the remaining gap per second,
			// approaching the target without ever reaching it exactly.
			c = Color.Lerp(c, colors[tc], Time.deltaTime / changeColorInSeconds);
			float thershold = 0.1f;
			// Because the lerp never lands exactly, each channel only needs to be within 0.1 to
			// count as arrived.
			if (Mathf.Abs(c.r - colors[tc].r) < thershold && 
			    Mathf.Abs(c.g - colors[tc].g) < thershold &&
			    Mathf.Abs(c.b - colors[tc].b) < thershold) {
				SetNextColor();
			}
		}
		GetComponent<SpriteRenderer>().color = c;
	}
}
