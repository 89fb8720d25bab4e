/*
 * Shows a StartApp top banner and loads and shows full-screen ads, but only while
 * c.IsFreeVersion() returns true. AdLoaderImpl and AdDisplayedImpl are listener objects handed to
 * StartAppWrapper, and their callbacks set the IsAdLoaded and IsAdVisible flags that this
 * controller reads. ShowAd needs a loaded ad, clears the flag, shows the ad and then requests the
 * next one.
 */
using UnityEngine;

public class AdsController : MonoBehaviour {

	private Controller c;
	private AdLoaderImpl adLoader = new AdLoaderImpl();
	private AdDisplayedImpl adDisplayed = new AdDisplayedImpl();

	public void Awake() {
		c = GetComponent<Controller> ();
		// Gives the loader listener the controller, so its first successful load can call
		// FirstAdLoaded; loads finishing before Awake skip that call.
		adLoader.c = c;
	}

	public void Start () {
		ShowBanner ();
	}

	public void ShowBanner() {
		if (c.IsFreeVersion ()) {
			StartApp.StartAppWrapper.addBanner (StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.TOP);
		}
	}

	public void HideBanner() {
		if (c.IsFreeVersion ()) {
			StartApp.StartAppWrapper.removeBanner (StartApp.StartAppWrapper.BannerPosition.TOP);
		}
	}

	public void LoadAd() {
		if (c.IsFreeVersion ()) {
			StartApp.StartAppWrapper.loadAd (adLoader);
		}
	}

	public void ShowAd() {
		if (c.IsFreeVersion () && adLoader.IsAdLoaded) {
			// Cleared before showing, so a second ShowAd call cannot reuse the same ad; only
			// onReceiveAd sets it true again.
			adLoader.IsAdLoaded = false;
			StartApp.StartAppWrapper.showAd (adDisplayed);
			LoadAd ();
		}
	}

	public bool IsAdLoaded() {
		return adLoader.IsAdLoaded;
	}

	public bool IsAdVisible() {
		return adDisplayed.IsAdVisible;
	}

}

class AdLoaderImpl : StartApp.StartAppWrapper.AdEventListener {

	private bool isFirstLoadedAd = true;

	public AdLoaderImpl() {
		IsAdLoaded = false;
	}

	public bool IsAdLoaded { get; set; }
	public Controller c { get; set; }

	public void onReceiveAd() {
		IsAdLoaded = true;
		// Only the first successful load for this listener instance calls FirstAdLoaded; later
		// loads just set the flag.
		if (isFirstLoadedAd) {
			isFirstLoadedAd = false;
			if (null != c) {
				c.FirstAdLoaded();
			}
		}
	}

	public void onFailedToReceiveAd() {
		IsAdLoaded = false;
	}

}

class AdDisplayedImpl : StartApp.StartAppWrapper.AdDisplayListener {

	public AdDisplayedImpl() {
		IsAdVisible = false;
	}

	public bool IsAdVisible { get; set; }

	public void adHidden() {
		IsAdVisible = false;
	}

	public void adDisplayed() {
		IsAdVisible = true;
	}

	/// <summary>
	/// A click is treated like a hide and clears the visible flag.
	/// </summary>
	public void adClicked() {
		IsAdVisible = false;
	}

}
