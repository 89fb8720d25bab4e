// Stand-in for the Facebook plug-in: initialises, logs a local user in and prints each post.
using System;
using System.Collections.Generic;

namespace Facebook {

	public class FBResult {
		public string Text { get; private set; }
		public string Error { get; private set; }

		public FBResult(string text, string error) {
			Text = text;
			Error = error;
		}
	}

	public static class FB {
		public static bool IsLoggedIn { get; private set; }
		public static string UserId { get; private set; }

		internal static void Reset() {
			IsLoggedIn = false;
			UserId = null;
		}

		public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse) {
			Console.WriteLine("facebook: initialised");
			onInitComplete();
		}

		/// <summary>
		/// Login succeeds at once with a fixed id and calls back synchronously, unlike the plug-in,
		/// which asks the user and answers later.
		/// </summary>
		public static void Login(string scope, Action<FBResult> callback) {
			IsLoggedIn = true;
			UserId = "local-user";
			Console.WriteLine("facebook: logged in as " + UserId);
			callback(new FBResult("logged in", null));
		}

		public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, Action<FBResult> callback) {
			Console.WriteLine("facebook: post \"" + linkDescription + "\" with link " + linkName + " (" + linkCaption + ") " + link);
			callback(new FBResult("posted", null));
		}
	}
}
