/*
 * Spins about z at rotationSpeed × extraFactor × either the tile update factor or the speed
 * factor, in degrees per second; rotateLeft picks the positive angle. For example, 35 × 1 × 2
 * gives 70 degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	private Controller c;
	
	public bool rotateLeft = true;
	public bool useTileUpdateFactor = true;
	public float extraFactor = 1.0f;
	public float rotationSpeed = 35;
	
	private Vector3 dir = new Vector3(0f, 0f, 1f);

	private void Awake() {
		c = GameObject.FindGameObjectWithTag("GameController").GetComponent<Controller>();
		transform.rotation = Quaternion.identity;
	}
	
	private void Update () {
		transform.Rotate(dir, (rotateLeft ? 1f : -1f) * rotationSpeed * extraFactor 
                                   * (useTileUpdateFactor ? c.GetTileUpdateFactor() : c.GetSpeedFactor()) * Time.deltaTime);
	}
}
