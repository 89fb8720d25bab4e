/*
 * Swings the object between -40 and +40 degrees about z, starting at -28. Each frame it lerps
 * toward the current end, so the swing slows as it nears that end. It turns back within 12 degrees
 * of the end and never reaches it.
 */
using UnityEngine;

public class Pendulum : MonoBehaviour {
	private Controller c;
	
	private Quaternion startRot = Quaternion.Euler(0, 0, -40);
	private Quaternion endRot = Quaternion.Euler(0, 0, 40);
	private Quaternion initialRot = Quaternion.Euler(0, 0, -28);
	private Quaternion cq;
	
	private bool isRotatingRight = true;
	
	private float delta = 12.0f;
	
	private void Awake() {
		c = GameObject.FindGameObjectWithTag("GameController").GetComponent<Controller>();
		transform.localRotation = initialRot;
		cq = transform.localRotation;
	}

	private void Update () {
		if (isRotatingRight) {
			// The lerp fraction is factor times deltaTime; with factor 2 at 60 fps, each frame
			// covers a thirtieth of the remaining angle.
			cq = Quaternion.Lerp(cq, endRot, c.GetTileUpdateFactor() * Time.deltaTime);
			if (Quaternion.Angle(endRot, cq) < delta)
				isRotatingRight = false;
		} else {
			cq = Quaternion.Lerp(cq, startRot, c.GetTileUpdateFactor() * Time.deltaTime);
			if (Quaternion.Angle(startRot, cq) < delta)
				isRotatingRight = true;
		}
		transform.rotation = cq;	
	}
}
