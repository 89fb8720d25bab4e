/*
 * Ends the game when the player touches an opaque pixel of this sprite, with the sprite's rotation
 * taken into account. The player's position is rotated into the sprite's unrotated frame around
 * its position. It is then tested against a box centred there with the scaled extents. Inside the
 * box, a pixel with alpha above 0.05 calls c.GameOver().
 */
using UnityEngine;

public class ColorPerPixelDetectionWithRotation : MonoBehaviour {

	private Controller c;
	private GameObject player;
	private Sprite sprite;
	private Texture2D texture;

	void Awake() {
		c = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Controller>();
		player = GameObject.FindGameObjectWithTag("Player");
		sprite = GetComponent<SpriteRenderer> ().sprite;
		texture = sprite.texture;
	}

	void Update() {
		if (CheckNoPlayer()) {
			return;
		}
		
		float touchingCircleRadius = sprite.bounds.extents.x * transform.localScale.x;
		float touchingCircleRadiusY = sprite.bounds.extents.y * transform.localScale.y;
		
		Vector3 playerPosition = new Vector3 (player.transform.position.x, player.transform.position.y, 0);
		// Undoing the object's rotation lets an axis-aligned box test and texture lookup work; for
		// example, with the sprite turned 90° counterclockwise, a player one unit above it maps to
		// one unit to its right.
		Vector3 playerPositionRotated = RotateAround (playerPosition, transform.position, Quaternion.Inverse(transform.rotation));

		if (transform.position.y - touchingCircleRadiusY < playerPositionRotated.y) {
			if (transform.position.y + touchingCircleRadiusY > playerPositionRotated.y) {
				if ((transform.position.x - touchingCircleRadius < playerPositionRotated.x) 
				    && (transform.position.x + touchingCircleRadius > playerPositionRotated.x)) {
					
					float x = (playerPositionRotated.x - transform.position.x + touchingCircleRadius) / (touchingCircleRadius * 2);
					// Unlike the unrotated detector, the box is centred on the position, so the y
					// extent is added before dividing by the full height.
					float y = (playerPositionRotated.y - transform.position.y + touchingCircleRadiusY) / (touchingCircleRadiusY * 2);
					
					int pixelX = (int)(x * texture.width);
					int pixelY = (int)(y * texture.height);
					
					if (texture.GetPixel(pixelX , pixelY).a > 0.05f) {
						c.GameOver();
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves the point so the pivot is the origin, rotates it, then moves it back.
	/// </summary>
	private Vector3 RotateAround(Vector3 point, Vector3 pivot, Quaternion angle) {
		Vector3 vRotated = point-pivot;
		vRotated = angle * vRotated;
		vRotated += pivot;
		return vRotated;
	}

	private bool CheckNoPlayer() {
		if (null == player) {
			player = GameObject.FindGameObjectWithTag("Player");
		}
		return null == player;	
	}
}
