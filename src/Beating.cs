/*
 * Makes the object pulse by growing its x and y scale to maxScale, then shrinking it back to
 * minScale, over and over.
 */
using UnityEngine;

public class Beating : MonoBehaviour {

	public float beatUpTime = 2f;
	public float beatDownTime = 2f;
	public float minScale = 1f;
	public float maxScale = 2f;

	private Controller c;
	private bool isBeatingUp = true;
	private Vector3 currentScale;

	private void Awake() {
		currentScale = new Vector3 (minScale, minScale, 1);
		c = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Controller>();
		transform.localScale = currentScale;
	}
	
	private void Update () {
		float f = 1f;
		if (isBeatingUp) {
			// The rate is beatUpTime × tile factor × range per second; with the defaults and a
			// factor of 1, that is 2 × 1 × 1 = 2 per second, so 0.5 s from 1 to 2.
			f = currentScale.x + beatUpTime * c.GetTileUpdateFactor() * (maxScale - minScale) * Time.deltaTime;
			// Clamps at the limit and reverses direction, so the scale never overshoots the range.
			if (f > maxScale) {
				f = maxScale;
				isBeatingUp = false;
			}
		} else {
			f = currentScale.x - beatDownTime * c.GetTileUpdateFactor() * (maxScale - minScale) * Time.deltaTime;
			if (f < minScale) {
				f = minScale;
				isBeatingUp = true;
			}
		}
		currentScale.x = f;
		currentScale.y = f;
		transform.localScale = currentScale;
	}
}
