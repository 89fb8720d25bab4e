/*
 * Picks one of four player colors, stores it in the static color that the aura reads, and tints
 * the sprite.
 */
using UnityEngine;

public class PlayerColor : MonoBehaviour {
	public static Color color;
	
	private static Color orange = new Color(1, 0.5f, 0);
	private static Color rosa = new Color(1, 0.26f, 0.99f);
	private static Color lightGreen = Color.green;
	private static Color lightBlue = new Color(0.16f, 0.42f, 1);
	
	private static Color[] colors = new Color[]{ orange, lightGreen, rosa, lightBlue };
	
	public void SetRandomColor() {
		// Rounding Random.value * 3 gives orange and light blue about 1/6 chance each, the middle
		// two 1/3 each.
		color = colors[(int) Mathf.Round(Random.value * (colors.Length - 1))];
		GetComponent<SpriteRenderer>().color = color;
	}

	private void Awake() {
		SetRandomColor();
		GetComponent<SpriteRenderer>().color = color;
	}
	
	private void Update () {
	
	}
}
