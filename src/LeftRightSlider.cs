/*
 * Swings this object left and right with easing. Each frame it moves a share of the way toward a
 * target set delta beyond minx or maxx, and turns once within delta of it, so it reverses at about
 * minx and maxx.
 */
using UnityEngine;

public class LeftRightSlider : MonoBehaviour {
	private Controller c;
	
	private Vector3 cp = Vector3.zero; // current point
	private Vector3 sp = Vector3.zero; // start point
	private Vector3 ep = Vector3.zero; // end point

	public float minx = -0.9f;
	public float maxx = 0.9f;
			
	private bool isMovingRight = true;
	
	private float delta = 0.5f;
	
	private void Start () {
		c = GameObject.FindGameObjectWithTag("GameController").GetComponent<Controller>();
	
		cp.x = minx;
		cp.y = transform.localPosition.y;
		
		sp.y = cp.y;
		sp.x = minx - delta;

		ep.y = cp.y;
		ep.x = maxx + delta;		
				
		transform.localPosition = cp;
	}
	
	private void Update () {
		if(isMovingRight) {
			// A fixed fraction per frame makes it slow down as it nears the target, but it turns
			// well before that target.
			cp = Vector3.Lerp(cp, ep, 1.5f * c.GetTileUpdateFactor() * Time.deltaTime);
			if(Vector3.Distance(cp, ep) < delta) {
				isMovingRight = false;
			}
		} else {			
			cp = Vector3.Lerp(cp, sp, 1.5f * c.GetTileUpdateFactor() * Time.deltaTime);
			if(Vector3.Distance(cp, sp) < delta) {
				isMovingRight = true;
			}			
		}
				
		transform.localPosition = cp;
	}
}
