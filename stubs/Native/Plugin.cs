// Stand-in for the game's native plug-in (Game Center, App Store purchase and rating, Flurry analytics,
// ads, BFG modules, the busy indicator), not the vendors' code. It keeps what it is told in memory and
// prints it. The store answers unpaid: only a test's own call may set `purchased` or `subscribed`.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace Native
{
	public static class Plugin
	{
		public static string callbackObject = "CallUnityCode";
		public static bool purchased;
		public static bool subscribed;
		public static bool rated;
		public static bool adsShown;
		public static bool indicatorShown;
		public static readonly Dictionary<string, int> achievements = new Dictionary<string, int>();
		public static readonly Dictionary<string, int> leaderboards = new Dictionary<string, int>();
		public static readonly List<string> events = new List<string>();

		public static void Reset()
		{
			purchased = subscribed = rated = adsShown = indicatorShown = false;
			achievements.Clear();
			leaderboards.Clear();
			events.Clear();
		}

		static void Say(string line) { Engine.log("[native] " + line); }

		// As UnitySendMessage: delivered to the callback object on the next frame.
		static void Callback(string method, string arg)
		{
			Engine.Post(() =>
			{
				GameObject target = GameObject.Find(callbackObject);
				if (target != null) target.SendMessage(method, arg);
			});
		}

		static void Event(string line)
		{
			events.Add(line);
			Say("analytics " + line);
		}

		// ------------------------------------------------------------ store, rating, build
		public static bool AppAlreadyPurchased() { return purchased; }
		public static bool AppAlreadySubscription() { return subscribed; }
		public static bool AppAlreadyRated() { return rated; }
		public static bool isDemoBuild() { return false; }
		public static bool bfgModulesIsActive() { return false; }
		public static string getNameStore() { return "Mac App Store"; }
		public static string GetBuildVersion() { return string.Empty; }
		public static void bBuyNow() { Say("bBuyNow: the purchase sheet is shown; the store answers unpaid"); }
		public static void bAlreadyPaid() { Say("bAlreadyPaid: restore asked; the store answers unpaid"); }

		public static void bRateIt()
		{
			Say("bRateIt: rating prompt, answered later");
			Callback("_ReturnToGameplay", string.Empty);
		}

		public static void bRateItNow()
		{
			rated = true;
			Say("bRateItNow: the store's rating page is opened");
		}

		// ------------------------------------------------------------ Game Center
		public static void GC_Initialise() { Say("GC_Initialise"); }

		public static void GC_SendAchievements(string id, int percent)
		{
			int old;
			if (!achievements.TryGetValue(id, out old) || old < percent) achievements[id] = percent;
			Say("GC_SendAchievements " + id + " " + percent);
		}

		public static void GC_SendLeaderboard(string board, int score)
		{
			int old;
			if (!leaderboards.TryGetValue(board, out old) || old < score) leaderboards[board] = score;
			Say("GC_SendLeaderboard " + board + " " + score);
		}

		public static void GC_ShowAchievements()
		{
			Say("GC_ShowAchievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", Format(achievements))));
		}

		public static void GC_ShowLeaderboard(string board)
		{
			int best;
			Say("GC_ShowLeaderboard " + board + ": " + (leaderboards.TryGetValue(board, out best) ? "best " + best : "no score"));
		}

		public static void GC_ResetAchievements()
		{
			achievements.Clear();
			Say("GC_ResetAchievements");
		}

		public static void GC_ShowWarning() { Say("GC_ShowWarning: Game Center opens once the Trophy Way is found"); }

		static IEnumerable<string> Format(Dictionary<string, int> d)
		{
			foreach (KeyValuePair<string, int> kv in d) yield return kv.Key + " " + kv.Value + "%";
		}

		// ------------------------------------------------------------ analytics
		public static void FA_StartLevel(string mode, int attempt, uint episode, uint level) { Event("start level " + mode + " " + attempt + " " + episode + "-" + level); }
		public static void FA_EndLevel(string mode, int attempt, uint episode, uint level) { Event("end level " + mode + " " + attempt + " " + episode + "-" + level); }
		public static void FA_ReportingEvent(string name, string key, string value) { Event(name + " " + key + " " + value); }
		public static void FA_EndGame() { Event("end game"); }
		public static void FA_logGameCompleted() { Event("game completed"); }
		public static void FA_logMainMenuShown() { Event("main menu shown"); }
		public static void FA_logOptionsShown() { Event("options shown"); }
		public static void FA_logPurchaseMainMenuShown() { Event("purchase shown from the main menu"); }
		public static void FA_logPurchasePayWallShown() { Event("purchase shown at the pay wall"); }
		public static void FA_logRateMainMenuCanceled() { Event("rating from the main menu canceled"); }

		// ------------------------------------------------------------ ads, indicator, links
		public static void ShowAds() { adsShown = true; Say("ads shown"); }
		public static void HideAds() { adsShown = false; Say("ads hidden"); }
		public static void ShowIndicatorView() { indicatorShown = true; Say("busy indicator shown"); }
		public static void HideIndicatorView() { indicatorShown = false; Say("busy indicator hidden"); }
		public static void ShowDashboard() { Say("ShowDashboard"); }
		public static void OpenURL(string which) { Say("OpenURL " + which); }
		public static void bMoreGames() { Say("bMoreGames: more games page"); }
		public static void bTellaFriend() { Say("bTellaFriend: share sheet"); }
		public static void biSplash() { Say("biSplash: iSplash page"); }
	}
}
