using UnityEngine;

/// <summary>
/// The player's trail: a particle system in the player's colour.
/// </summary>
public class TrailController : MonoBehaviour {

	public void RemoveAllParticles() {
		GetComponent<ParticleSystem>().Clear();
	}

	public void UpdateColor() {
		GetComponent<ParticleSystem>().startColor = PlayerColor.color;
	}
}
