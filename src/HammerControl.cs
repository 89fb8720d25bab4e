/*
 * Opens two hammer sprites slowly and snaps them shut ten times faster, over and over, with speed
 * scaled by the Controller's tile update factor. Closed, each sits one half-width from the centre
 * so their inner edges meet; open, two half-widths. Either hammer reaching its limit flips the
 * phase for both.
 */
using UnityEngine;

public class HammerControl : MonoBehaviour {
	private Controller c;
	
	public GameObject leftHammer;
	public GameObject rightHammer;
	
	private float leftExtents;
	private float rightExtents;
	
	private Vector3 leftPos = Vector3.zero;
	private Vector3 rightPos = Vector3.zero;
	
	private float openSpeed = 1f;
	private float closeSpeed = 10f;	
	
	private bool isOpening = true;

	private void Awake () {
		c = GameObject.FindGameObjectWithTag("GameController").GetComponent<Controller>();		

		Sprite lsprite = leftHammer.GetComponent<SpriteRenderer>().sprite;
		// Half the sprite's world width along x, taking the local x scale into account.
		leftExtents = lsprite.bounds.extents.x * leftHammer.transform.localScale.x;
				
		Sprite rsprite = rightHammer.GetComponent<SpriteRenderer>().sprite;
		rightExtents = rsprite.bounds.extents.x * rightHammer.transform.localScale.x;
		
		leftPos = leftHammer.transform.localPosition;
		leftPos.x = -leftExtents;
		leftHammer.transform.localPosition = leftPos;				
		
		rightPos = rightHammer.transform.localPosition;
		rightPos.x = rightExtents;		
		rightHammer.transform.localPosition = rightPos;
	}
	
	private void Update () {
		if(isOpening) {
			float delta = openSpeed * c.GetTileUpdateFactor() * Time.deltaTime;
			// Example: a half-width of 0.5 at factor 1 takes 0.5 s to open and 0.05 s to close.
			// Positions are clamped to the limits so a long frame never overshoots.
			if(leftPos.x - delta < -leftExtents * 2) {
				isOpening = false;
				leftPos.x = -leftExtents * 2;
			} else {
				leftPos.x -= delta;
			}
			leftHammer.transform.localPosition = leftPos;			
			
			if(rightPos.x + delta > rightExtents * 2) {
				isOpening = false;
				rightPos.x = rightExtents * 2;
			} else {
				rightPos.x += delta;
			}
			rightHammer.transform.localPosition = rightPos;			
		} else {
			float delta = closeSpeed * c.GetTileUpdateFactor() * Time.deltaTime;
			if(leftPos.x + delta > -leftExtents) {
				isOpening = true;
				leftPos.x = -leftExtents;
			} else {
				leftPos.x += delta;
			}
			leftHammer.transform.localPosition = leftPos;						
			
			if(rightPos.x - delta < rightExtents) {
				isOpening = true;
				rightPos.x = rightExtents;
			} else {
				rightPos.x -= delta;
			}
			rightHammer.transform.localPosition = rightPos;			
		}		
	}
}
