/*
 * Draws every on-screen panel from one OnGUI, calling each active panel's DrawGUI in a fixed
 * order: score, how-to, exit dialog, then pause menu, so the pause menu is drawn last. The pause
 * menu is shown and hidden by sliding it in and out rather than switching it at once.
 */
using UnityEngine;

public class MainGUI : MonoBehaviour {
	public GameObject pauseMenu;
	public GameObject scoreGUI;
	public GameObject howToGUI;
	public GameObject exitGUI;
	
	public void OnGUI() {
		if (scoreGUI.activeInHierarchy)
			scoreGUI.GetComponent<ScoreView>().DrawGUI();
		
		if (howToGUI.activeInHierarchy)
			howToGUI.GetComponent<HowToController>().DrawGUI();
		
		if (exitGUI.activeInHierarchy)
			exitGUI.GetComponent<ExitDialogGUI>().DrawGUI();

		if (pauseMenu.activeInHierarchy)
			pauseMenu.GetComponent<PauseMenuGui>().DrawGUI();
	}
	
	/// <summary>
	/// PlayerController calls this every frame while the player moves; the first call starts the
	/// slide-out, and a later call deactivates the menu once it is fully off-screen.
	/// </summary>
	public void HidePauseGUI() {
		if (pauseMenu.activeInHierarchy) {
			pauseMenu.GetComponent<PauseMenuGui>().HideAnim();
			if (pauseMenu.GetComponent<PauseMenuGui>().MustDeactivate())
				pauseMenu.SetActive(false);
		}		
	}
	
	public void ShowPauseGUI() {		
		if (!pauseMenu.activeSelf)
			pauseMenu.SetActive(true);
		
		// Checked after SetActive because an inactive parent would still keep the menu out of the
		// hierarchy.
		if (pauseMenu.activeInHierarchy)
			pauseMenu.GetComponent<PauseMenuGui>().ShowAnim();
	}
}
