// Stand-in for the Google Play Games plug-in: signs a local player in, keeps each leaderboard's
// best score and prints what it shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		private readonly Dictionary<string, long> best = new Dictionary<string, long>();
		private bool isAuthenticated;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Activate() {
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		public ILocalUser localUser { get { return this; } }

		/// <summary>
		/// Sign-in always succeeds at once with no account prompt, unlike the plug-in, which can
		/// fail or ask the player.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			isAuthenticated = true;
			Console.WriteLine("games: signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (isAuthenticated) {
				long old;
				best[board] = best.TryGetValue(board, out old) ? Math.Max(old, score) : score;
				Console.WriteLine("games: score " + score + " reported to " + board);
			}
			callback(isAuthenticated);
		}

		public void ShowLeaderboardUI(string board) {
			long score;
			best.TryGetValue(board, out score);
			Console.WriteLine("games: leaderboard " + board + ", best " + score);
		}
	}
}
