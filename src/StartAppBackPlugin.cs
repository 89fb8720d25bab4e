/*
 * Loads a StartApp ad at start; on Escape release, quits unless the plugin handles the back press.
 */
using StartApp;
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{
	private void Start()
	{
		StartAppWrapper.loadAd();
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if(!StartAppWrapper.onBackPressed(this.gameObject.name))
				exit();
		}
	}
	
	private void exit(){
		Application.Quit();
	}
}
