// Stand-in for the StartApp ads plug-in: prints what it does and answers as the ad service would
// when an ad is there to show.
using System;

namespace StartApp {

	public static class StartAppWrapper {
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { TOP }

		public interface AdEventListener {
			void onReceiveAd();
			void onFailedToReceiveAd();
		}

		public interface AdDisplayListener {
			void adHidden();
			void adDisplayed();
			void adClicked();
		}

		private static bool isBannerShown;
		private static bool isAdLoaded;
		private static bool isAdOpen;
		private static AdDisplayListener openAdListener;

		internal static void Reset() {
			isBannerShown = false;
			isAdLoaded = false;
			isAdOpen = false;
			openAdListener = null;
		}

		public static void addBanner(BannerType type, BannerPosition position) {
			if (!isBannerShown) {
				isBannerShown = true;
				Console.WriteLine("ads: banner shown at " + position);
			}
		}

		public static void removeBanner(BannerPosition position) {
			if (isBannerShown) {
				isBannerShown = false;
				Console.WriteLine("ads: banner hidden");
			}
		}

		public static void loadAd() {
			isAdLoaded = true;
			Console.WriteLine("ads: ad loaded");
		}

		public static void loadAd(AdEventListener listener) {
			loadAd();
			listener.onReceiveAd();
		}

		public static void showAd(AdDisplayListener listener) {
			if (isAdLoaded) {
				isAdLoaded = false;
				isAdOpen = true;
				openAdListener = listener;
				Console.WriteLine("ads: ad shown");
				listener.adDisplayed();
			}
		}

		/// <summary>
		/// Closes an open ad and returns true; with none open the app handles back itself.
		/// </summary>
		public static bool onBackPressed(string gameObjectName) {
			if (!isAdOpen) {
				return false;
			}
			isAdOpen = false;
			Console.WriteLine("ads: ad closed");
			openAdListener.adHidden();
			return true;
		}
	}
}
