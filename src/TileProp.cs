using UnityEngine;

/// <summary>
/// A piece of the line; Controller stacks the tiles one above the other by their heights.
/// </summary>
public abstract class TileProp : MonoBehaviour {
	public abstract float GetHeight();
}
