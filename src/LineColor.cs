/*
 * Tints this sprite with the shared static color once, in Awake.
 */
using UnityEngine;

public class LineColor : MonoBehaviour {
	public static Color color = new Color(1, 1, 1);
	
	private void Awake() {
		GetComponent<SpriteRenderer>().color = color;		
	}
}
