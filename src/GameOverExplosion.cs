/*
 * Drives a particle burst on the player sorting layer; Explode restarts it in light orange,
 * clearing leftover particles first.
 */
using UnityEngine;

public class GameOverExplosion : MonoBehaviour {
	private ParticleSystem ps;

	private static readonly Color lightOrange = new Color (0.99f, 0.64f, 0.3f);
	
	public void Awake () {
		ps = GetComponent<ParticleSystem>();
		ps.renderer.sortingOrder = 1;
		ps.renderer.sortingLayerName = "player";
		ps.startColor = PlayerColor.color;
	}

	public void Explode() {
		ps.startColor = lightOrange;
		ps.Clear();
		ps.Play();
	}
}
