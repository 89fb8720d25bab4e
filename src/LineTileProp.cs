using UnityEngine;

public class LineTileProp : MonoBehaviour {
	/// <summary>
	/// Vertical extent of a line tile in world units; per-instance, set in the inspector.
	/// </summary>
	public float height = 5.12f;
}
