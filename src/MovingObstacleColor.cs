/*
 * Paints each obstacle's sprite, once at Start, with one color shared by all.
 */
using UnityEngine;

public class MovingObstacleColor : MonoBehaviour {
	public static Color color = new Color(0f, 0f, 0f);

	void Start () {
		GetComponent<SpriteRenderer>().color = color;
	}
}
