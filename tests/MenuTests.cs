/*
 * Walks the menu screens through a GameSession by clicking named buttons, dragging sliders and
 * pressing keys. It checks the printed screen, the O_Menu fields and the files under the config
 * folder. Several tests open two sessions in a row, one with the default player and one with a
 * player file that marks trophies as found, to compare locked and unlocked behaviour.
 */
using System.Collections;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Options_volumes_and_tips_are_saved_and_read_back_after_a_restart()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			// Sliders are set by pressing on them and releasing at an x position: 800 gives volume
			// 1 and 224 gives 0, as the restart below checks.
			s.Run("click bOptions", "wait 2",
				"point M_Options/bSoundVolume", "down", "mouse 800 400", "up",
				"point M_Options/bMusicVolume", "down", "mouse 224 400", "up",
				"click bShowTips", "wait 1", "click bClose", "wait 2", "quit");
			// Restart keeps the same config folder, so the second session reads back what quit
			// saved; only the inner session deletes the folder when disposed.
			using (GameSession t = s.Restart())
			{
				t.Run("wait 20");
				Assert.Equal(1f, O_Menu.soundVolume);
				Assert.Equal(0f, O_Menu.musicVolume);
				Assert.False(O_Menu.showTips);
			}
		}
	}

	[Fact]
	public void Reset_no_returns_to_options_yes_resets_the_progress_and_credits_come_back()
	{
		using (GameSession s = GameSession.AtMenu("adventureCurrentLevel=5", "adventureScore=300"))
		{
			// From options, bReset opens the reset screen, and its close returns to options rather
			// than to the main menu.
			Assert.Contains("M_ResetGame/textResetGame", s.Run("click bOptions", "wait 2", "click bReset", "wait 2", "show"));
			Assert.Contains("M_Options/textOptions", s.Run("click bClose", "wait 2", "show"));
			Assert.Contains("M_Credits/textCopyright", s.Run("click bCredits", "wait 2", "show"));
			// The second bReset is answered with bOk, which returns to the main menu and writes
			// level 1 and score 0 over the file's 5 and 300.
			s.Run("click bClose", "wait 2", "click bReset", "wait 2", "click bOk", "wait 2");
			Assert.Equal(1, O_Menu.menuLevel);
			Assert.Equal(1, s.Saved("adventureCurrentLevel"));
			Assert.Equal(0, s.Saved("adventureScore"));
		}
	}

	[Fact]
	public void Help_pages_turn_and_close_returns_to_the_menu()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			Assert.Contains("M_Help/page1/text1", s.Run("click bHelp", "wait 2", "show"));
			string second = s.Run("click bRight", "wait 1", "show");
			Assert.Contains("M_Help/page2/text1", second);
			Assert.DoesNotContain("page1", second);
			Assert.Contains("M_Help/page1/text1", s.Run("click bLeft", "wait 1", "show"));
			s.Run("click bClose", "wait 2");
			Assert.Equal(1, O_Menu.menuLevel);
		}
	}

	[Fact]
	public void Extras_open_game_center_once_the_trophy_way_is_found_and_open_their_addresses()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			// All the extras buttons are clicked in one Run, so a single printed text holds each
			// of their messages; without trophy 8, achievements only give a warning.
			string said = s.Run("click bExtras", "wait 2", "click bAchievements", "click bTellaFriend",
				"click bTermsOfUse", "click bPrivacyPolicy", "click bForum");
			Assert.Contains("GC_ShowWarning", said);
			Assert.Contains("bTellaFriend", said);
			Assert.Contains("OpenURL Terms", said);
			Assert.Contains("OpenURL Privacy", said);
			Assert.Contains("OpenURL Support", said);
			s.Run("click bClose", "wait 2");
			Assert.Equal(1, O_Menu.menuLevel);
		}
		using (GameSession s = GameSession.AtMenu("trophyFounded_8=1"))
			Assert.Contains("GC_ShowAchievements", s.Run("click bExtras", "wait 2", "click bAchievements"));
	}

	[Fact]
	public void The_pay_wall_stays_while_the_store_answers_unpaid_and_closes_once_paid()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			Assert.Contains("M_BuyNow/bBuy", s.Run("click bUnlockNow", "wait 2", "show"));
			// While the store answers unpaid, buy and already-paid leave the pay wall at 17, and
			// the unlock button stays on the menu.
			s.Run("click bBuy", "click bAlreadyPaid", "wait 3");
			Assert.Equal(17, O_Menu.menuLevel);
			s.Run("click bClose", "wait 2");
			Assert.Equal(1, O_Menu.menuLevel);
			Assert.True(s.Reachable("bUnlockNow"));

			s.Run("click bUnlockNow", "wait 2");
			// Setting purchased while the pay wall is open is enough for it to close by itself
			// within 1.5 s.
			Native.Plugin.purchased = true;
			s.Run("wait 1.5");
			Assert.Equal(1, O_Menu.menuLevel);
		}
	}

	[Fact]
	public void Rating_goes_to_the_store_once_and_the_menu_stops_offering_it()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			Assert.Contains("M_RateItNow/text", s.Run("click bRateItNow", "wait 2", "show"));
			s.Run("click bClose", "wait 2");
			Assert.Equal(1, O_Menu.menuLevel);
			// The second visit sends the player to the store, after which the menu button is no
			// longer reachable.
			Assert.Contains("bRateItNow: the store", s.Run("click bRateItNow", "wait 2", "click bRate", "wait 2"));
			Assert.Equal(1, O_Menu.menuLevel);
			Assert.False(s.Reachable("bRateItNow"));
		}
	}

	[Fact]
	public void Arcade_and_trophy_way_show_their_lock_tips_until_their_trophies_are_found()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			Assert.Contains("M_Menu/textArcadeTips", s.Run("click bArcade", "wait 1", "show"));
			Assert.Contains("M_Menu/textTrophyWay", s.Run("click bTrophyWay", "wait 1", "show"));
			// A press with no target removes the trophy way lock tip while the main menu stays at
			// 1.
			Assert.DoesNotContain("textTrophyWay", s.Run("point", "down", "up", "wait 1", "show"));
			Assert.Equal(1, O_Menu.menuLevel);
		}
		// With trophies 0 and 8 found, arcade and trophy way open their own screens, 14 and 15.
		using (GameSession s = GameSession.AtMenu("trophyFounded_0=1", "trophyFounded_8=1"))
		{
			s.Run("click bArcade", "wait 2");
			Assert.Equal(14, O_Menu.menuLevel);
			s.Run("click bClose", "wait 2", "click bTrophyWay", "wait 2");
			Assert.Equal(15, O_Menu.menuLevel);
		}
	}

	[Fact]
	public void A_trophy_way_hint_goes_away_and_lets_the_next_one_come()
	{
		using (GameSession s = GameSession.AtMenu("trophyFounded_8=1"))
		{
			// Clicking the Help01 hint removes the _Tips object and clears tipsHave.
			s.Run("click bTrophyWay", "wait 2", "click Help01", "wait 1");
			Assert.DoesNotContain(Engine.SceneObjects, g => g.name == "_Tips");
			Assert.False(O_M_TrophyWay.tipsHave);
		}
	}

	[Fact]
	public void Adventure_starts_with_the_difficulty_then_the_season_and_its_map()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			Assert.Contains("M_Difficulty/textDifficulty", s.Run("click bAdventure", "wait 2", "show"));
			// bAction and bRelax set the adventure difficulty to 2 and then 1 before close moves
			// on to the season screen.
			s.Run("click bAction");
			Assert.Equal(2, Player.adventureDifficulty);
			s.Run("click bRelax");
			Assert.Equal(1, Player.adventureDifficulty);
			string season = s.Run("click bClose", "wait 2", "show");
			Assert.Contains("M_Adventure/title: Spring", season);
			Assert.Contains("M_Adventure/textTable01", season);
			string map = s.Run("click bNext", "wait 1", "show");
			Assert.Contains("M_Adventure/bPlay", map);
			Assert.DoesNotContain("textTable01", map);
			s.Run("click bClose", "wait 2");
			Assert.Equal(1, O_Menu.menuLevel);
		}
	}

	[Fact]
	public void Alt_F4_saves_the_config_the_player_and_the_scores_and_ends_the_run()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			File.Delete(Path.Combine(s.Config, "Scores.plist"));
			// The printed text includes the analytics end message, and the deleted Scores.plist is
			// written again.
			Assert.Contains("analytics end game", s.Run("key LeftAlt+F4"));
			Assert.True(Engine.quitting);
			Assert.True(File.Exists(Path.Combine(s.Config, "Scores.plist")));
			Assert.True(File.Exists(Path.Combine(s.Config, "Config.plist")));
		}
	}
}
