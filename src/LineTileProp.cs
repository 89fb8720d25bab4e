/*
 * Tile prop whose reported height is a per-instance value, 5.12 by default.
 */
using UnityEngine;

public class LineTileProp : TileProp {
	public float height = 5.12f;

	public override float GetHeight() {
		return height;
	}
}
