/*
 * Ends the game each frame the player is inside this sprite's vertical band but off its opaque
 * area. The band runs from the object's y up to twice the scaled y extent. Being outside the
 * scaled horizontal span, or over a pixel with alpha below 0.05, calls c.GameOver().
 */
using UnityEngine;

public class ColorPerPixelDetection : MonoBehaviour {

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
		// Bounds extents are the sprite's local half-size; multiplying by localScale gives the
		// world half-width, and rotation is ignored.
		float touchingCircleRadius = sprite.bounds.extents.x * transform.localScale.x;
		float touchingCircleRadiusY = sprite.bounds.extents.y * transform.localScale.y;

		if (CheckNoPlayer()) {
			return;
		}
		Vector2 playerPosition = new Vector2(player.transform.position.x, player.transform.position.y);
		
		if (transform.position.y < playerPosition.y) {
			if (transform.position.y + touchingCircleRadiusY * 2 > playerPosition.y) {
				if ((transform.position.x - touchingCircleRadius > playerPosition.x) 
				    || (transform.position.x + touchingCircleRadius < playerPosition.x)) {
					c.GameOver();
				} else {
					// Maps the player to 0..1 across the sprite; for example, half-width 2 at x 0
					// with the player at x 1 gives (1 + 2) / 4 = 0.75 of the texture width.
					float x = (playerPosition.x - transform.position.x + touchingCircleRadius) / (2 * touchingCircleRadius);
					float y = (playerPosition.y - transform.position.y) / (2 * touchingCircleRadiusY);
					
					int pixelX = (int)(x * texture.width);
					int pixelY = (int)(y * texture.height);
					
					// Nearly transparent pixels count as leaving the shape.
					if (texture.GetPixel(pixelX, pixelY).a < 0.05f) {
						c.GameOver();
					}
				}
			}
		}
	}

	/// <summary>
	/// Keeps retrying the tag lookup each frame until a Player object exists, and skips detection
	/// until then.
	/// </summary>
	private bool CheckNoPlayer() {
		if (null == player) {
			player = GameObject.FindGameObjectWithTag("Player");
		}
		return null == player;	
	}
}
