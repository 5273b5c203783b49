// Stand-in for Prime31's Play Games plug-in: no network; a local player signs in, and the
// leaderboards' best scores and the unlocked achievements are kept here for the session.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;
		public static readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();
		public static readonly HashSet<string> achievements = new HashSet<string>();

		public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) { }
		public static void authenticate() { signedIn = true; Console.WriteLine("Play Games: signed in"); }
		public static void signOut() { signedIn = false; Console.WriteLine("Play Games: signed out"); }
		public static bool isSignedIn() { return signedIn; }

		/// <summary>Keeps each leaderboard's best.</summary>
		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			if (!leaderboards.TryGetValue(leaderboardId, out long best) || score > best) leaderboards[leaderboardId] = score;
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { achievements.Add(achievementId); }

		public static void showLeaderboards()
		{
			Console.WriteLine("Leaderboards:" + string.Concat(leaderboards.OrderBy(l => l.Key).Select(l => " " + l.Key + "=" + l.Value)));
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Console.WriteLine("Leaderboard " + leaderboardId + ": " + (leaderboards.TryGetValue(leaderboardId, out long best) ? best.ToString() : "no score"));
		}

		public static void showAchievements()
		{
			Console.WriteLine("Achievements:" + string.Concat(achievements.OrderBy(a => a).Select(a => " " + a)));
		}

		/// <summary>Forgets the player, the scores and the achievements, for a host that starts over.</summary>
		public static void Reset() { signedIn = false; leaderboards.Clear(); achievements.Clear(); }
	}
}
