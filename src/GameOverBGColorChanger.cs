/*
 * Tints this object's sprite with the default colour on load.
 */
using UnityEngine;

public class GameOverBGColorChanger : MonoBehaviour {

	private void Awake() {
		GetComponent<SpriteRenderer>().color = ColorChanger.DEFAULT_COLOR;
	}
}
