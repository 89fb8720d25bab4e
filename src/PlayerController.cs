/*
 * Moves the player dot. A press within 0.4 units of the dot starts movement, and while held the
 * dot follows the pointer. Releasing pauses, which shows the pause menu, aura and banner; moving
 * hides them. IsDialogVisible, set by the pause menu's info dialog, blocks touches and Escape.
 * OffLine ends a round and NewGame resets one.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	private AdsController adsController;
	private AudioController audioController;
	private ExitDialogGUI exitDialog;
	private GameObject explosionObj;
	private GameOverExplosion explosion;
	
	private float playerRadius = 0.4f;
	private bool isMooving;
	private bool isGameOver;
	private Vector3 initialPosition;

	private MainGUI mainGUI;
	
	public GameObject trail;
	public GameObject aura;
	
	public GameObject playerTextureObject;
	
	public GameObject bgObject;

	public bool IsDialogVisible { get; set; }
	
	public float timeOut = 5f;
	
	/// <summary>
	/// The explosion object is found before being deactivated, because FindGameObjectWithTag only
	/// finds active objects.
	/// </summary>
	private void Awake() {
		adsController = GameObject.FindGameObjectWithTag("GameController").GetComponent<AdsController>();
		IsDialogVisible = false;
		audioController = GameObject.FindGameObjectWithTag("GameController").GetComponent<AudioController>();
		initialPosition = transform.position;
		mainGUI = GameObject.FindGameObjectWithTag("GUI").GetComponent<MainGUI>();
		exitDialog = GameObject.FindGameObjectWithTag("ExitDialog").GetComponent<ExitDialogGUI>();
		explosionObj = GameObject.FindGameObjectWithTag("GameOverExplosion");
		explosion = explosionObj.GetComponent<GameOverExplosion>();
		explosionObj.SetActive(false);
	}
	
	private void Update () {
		if (!isGameOver && !IsDialogVisible) {
			if (Input.GetMouseButtonDown(0)) {
				// The pointer is mapped to world space and given the player's z, so the distance
				// is measured in the play plane. A press 0.36 units away continues; farther stops
				// movement.
				Vector3 towardsPoint = Camera.main.ScreenToWorldPoint(
					new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
				towardsPoint.z = transform.position.z;
				float distance = Vector3.Distance(towardsPoint, transform.position);
			
				if (distance < playerRadius)
					Continue();
				else
					isMooving = false;
			} else if (Input.GetMouseButtonUp(0)) {
				// Releasing anywhere pauses.
				Pause();
			}
		
			if (isMooving) {
				Vector3 towardsPoint = Camera.main.ScreenToWorldPoint(
					new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
				towardsPoint.z = transform.position.z;
				transform.position = towardsPoint;
			}
			
			// Runs every frame, so the menu show and hide calls repeat each frame.
			if (isMooving) {
				UpdatePleaseHoldTheLineSound();
				aura.SetActive(false);
				mainGUI.HidePauseGUI();
			} else {
				aura.SetActive(true);
				mainGUI.ShowPauseGUI();
			}
		}	
		
		// Escape is checked even after game over.
		if (Input.GetKeyDown(KeyCode.Escape) && !IsDialogVisible) {
			exitDialog.ShowExitDialog();			
		}
	}
	
	/// <summary>
	/// The first reminder comes after 5 seconds of holding, then every 15. The count is not reset
	/// on pause.
	/// </summary>
	private void UpdatePleaseHoldTheLineSound() {
		timeOut -= Time.deltaTime;
		if (0 >= timeOut) {
			timeOut = 15;
			audioController.PlayPleaseHoldTheLine();
		}
	}
	
	private void Pause() {
		isMooving = false;
		adsController.ShowBanner();
	}
	
	private void Continue() {
		adsController.HideBanner();
		audioController.PlaySight();
		isMooving = true;		
	}
	
	/// <summary>
	/// Ends the round: movement stops, input is ignored until NewGame, and the explosion plays.
	/// </summary>
	public void OffLine() {
		adsController.HideBanner();
		isMooving = false;
		isGameOver = true;
		explosionObj.SetActive(true);
		explosion.Explode();
	}
	
	public bool IsMooving() {
		return isMooving;
	}
	
	public bool IsGameOver() {
		return isGameOver;
	}
	
	/// <summary>
	/// A new player color is picked before the trail and aura call UpdateColor, so they read the
	/// new PlayerColor.color.
	/// </summary>
	public void NewGame() {
		adsController.ShowBanner();
		explosionObj.SetActive(false);
		bgObject.GetComponent<ColorChanger>().ResetColor();
		playerTextureObject.GetComponent<PlayerColor>().SetRandomColor();
		isGameOver = false;
		transform.position = initialPosition;
		trail.GetComponent<TrailController>().RemoveAllParticles();
		trail.GetComponent<TrailController>().UpdateColor();
		aura.GetComponent<PlayerAuraController>().UpdateColor();
	}
}
