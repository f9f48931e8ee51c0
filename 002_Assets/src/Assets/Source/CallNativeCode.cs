/*
 * Every method here is a one-line static pass-through: it hands its arguments unchanged to the
 * same-named method on Plugin and returns Plugin's result. It adds no checks, state or call
 * ordering of its own. Game code reaches the native side only through this surface, so any rule
 * about call order, argument ranges or failure is whatever Plugin enforces.
 */
using Native;

// Calls into the native plug-in (Game Center, App Store, Flurry, ads, BFG modules, busy indicator).
// Its answers come back through CallUnityCode.
public class CallNativeCode {
	/// <summary>
	/// These queries return Plugin's answer as is, and nothing here caches it, so each call goes
	/// through to the plug-in again.
	/// </summary>
	public static bool AppAlreadyPurchased(){ return Plugin.AppAlreadyPurchased(); }
	public static bool AppAlreadyRated(){ return Plugin.AppAlreadyRated(); }
	public static bool AppAlreadySubscription(){ return Plugin.AppAlreadySubscription(); }
	public static bool bfgModulesIsActive(){ return Plugin.bfgModulesIsActive(); }
	public static bool isDemoBuild(){ return Plugin.isDemoBuild(); }
	public static string GetBuildVersion(){ return Plugin.GetBuildVersion(); }
	public static string getNameStore(){ return Plugin.getNameStore(); }

	/// <summary>
	/// Episode and level are unsigned, so a caller holding int values must cast them explicitly;
	/// mode, attempt and the event strings are passed on without any check.
	/// </summary>
	public static void FA_StartLevel(string mode, int attempt, uint episode, uint level){ Plugin.FA_StartLevel(mode, attempt, episode, level); }
	public static void FA_EndLevel(string mode, int attempt, uint episode, uint level){ Plugin.FA_EndLevel(mode, attempt, episode, level); }
	public static void FA_ReportingEvent(string name, string key, string value){ Plugin.FA_ReportingEvent(name, key, value); }
	public static void FA_EndGame(){ Plugin.FA_EndGame(); }
	public static void FA_logGameCompleted(){ Plugin.FA_logGameCompleted(); }
	public static void FA_logMainMenuShown(){ Plugin.FA_logMainMenuShown(); }
	public static void FA_logOptionsShown(){ Plugin.FA_logOptionsShown(); }
	public static void FA_logPurchaseMainMenuShown(){ Plugin.FA_logPurchaseMainMenuShown(); }
	public static void FA_logPurchasePayWallShown(){ Plugin.FA_logPurchasePayWallShown(); }
	public static void FA_logRateMainMenuCanceled(){ Plugin.FA_logRateMainMenuCanceled(); }

	public static void GC_Initialise(){ Plugin.GC_Initialise(); }
	/// <summary>
	/// The id and percent go through unvalidated, so any limit on percent, such as 0 to 100, is
	/// left to the plug-in.
	/// </summary>
	public static void GC_SendAchievements(string id, int percent){ Plugin.GC_SendAchievements(id, percent); }
	public static void GC_SendLeaderboard(string board, int score){ Plugin.GC_SendLeaderboard(board, score); }
	public static void GC_ShowAchievements(){ Plugin.GC_ShowAchievements(); }
	public static void GC_ShowLeaderboard(string board){ Plugin.GC_ShowLeaderboard(board); }
	public static void GC_ResetAchievements(){ Plugin.GC_ResetAchievements(); }
	public static void GC_ShowWarning(){ Plugin.GC_ShowWarning(); }

	/// <summary>
	/// The show and hide calls keep no state here, so the caller must pair them itself; a Hide with
	/// no earlier Show still reaches the plug-in.
	/// </summary>
	public static void ShowAds(){ Plugin.ShowAds(); }
	public static void HideAds(){ Plugin.HideAds(); }
	public static void ShowIndicatorView(){ Plugin.ShowIndicatorView(); }
	public static void HideIndicatorView(){ Plugin.HideIndicatorView(); }
	public static void ShowDashboard(){ Plugin.ShowDashboard(); }
	public static void OpenURL(string which){ Plugin.OpenURL(which); }

	/// <summary>
	/// These calls take no arguments and return nothing, so the caller gets no result from any of
	/// them.
	/// </summary>
	public static void bAlreadyPaid(){ Plugin.bAlreadyPaid(); }
	public static void bBuyNow(){ Plugin.bBuyNow(); }
	public static void bMoreGames(){ Plugin.bMoreGames(); }
	public static void bRateIt(){ Plugin.bRateIt(); }
	public static void bRateItNow(){ Plugin.bRateItNow(); }
	public static void bTellaFriend(){ Plugin.bTellaFriend(); }
	public static void biSplash(){ Plugin.biSplash(); }
}
