/*
 * Pulses an aura in the player's color, growing from scale 1 to 2 over one second while fading
 * out, then restarting. UpdateColor re-reads PlayerColor.color after a new color has been picked.
 */
using UnityEngine;

public class PlayerAuraController : MonoBehaviour {
	private Color c;
	private float ctime = 0f;
	private float maxScale = 2.0f;
	private float cscale = 1.0f;
	private bool up = true;
	private float lt = 1.0f;
	
	private void Awake() {
		c = new Color(PlayerColor.color.r, PlayerColor.color.g, PlayerColor.color.b);
		GetComponent<SpriteRenderer>().color = c;
	}

	private void Update () {
		ctime += Time.deltaTime * lt;
		float newAlpha = 1.0f;
		if (up) { 
			// lt sets the pulse rate. At ctime 0.25 the scale is 1.25 and alpha 0.75; Lerp clamps,
			// so past 1 the scale holds at 2 for that frame before the reset.
			cscale = Mathf.Lerp(1.0f, maxScale, ctime);
			newAlpha = Mathf.Max(0.0f, Mathf.Min(1.0f, 1 - ctime));
			if (ctime >= 1.0f) {
				ctime = 0f;
			}
		} else {
			cscale = Mathf.Lerp(maxScale, 1.0f, ctime);
			newAlpha = Mathf.Max(0.3f, Mathf.Min(1.0f, ctime));
			if (ctime >= 1.0f) {
				up = true;
				ctime = 0f;
			}
		}		
		transform.localScale = new Vector3 (cscale, cscale, 1.0f);
		c.a = newAlpha;
		GetComponent<SpriteRenderer>().color = c;
	}
	
	public void UpdateColor() {
		c = new Color(PlayerColor.color.r, PlayerColor.color.g, PlayerColor.color.b);
		GetComponent<SpriteRenderer>().color = c;
	}

}
