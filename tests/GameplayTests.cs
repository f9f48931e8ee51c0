/*
 * Plays the game's levels through a GameSession. Each test starts at the main menu, often with a
 * player file written by hand. It enters a level with PlayAdventure or through the arcade and
 * trophy way buttons, then clicks or drags on board cells. It checks the static game fields, the
 * printed screen and the saved player file. Cells are addressed by their (ix, iy) indexes and
 * turned into fieldPlane clicks, and Until runs frames until a menu state is reached within a
 * limit of game time.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Player file pairs that start the second level with a score of 100; the tests that use them
	/// rely on that level's board layout.
	/// </summary>
	static readonly string[] secondLevel = { "adventureCurrentLevel=2", "adventureScore=100" };

	/// <summary>
	/// Finds the fieldPlane collider on the cell (ix, iy) and returns its tip; First throws if no
	/// reachable plane has those indexes.
	/// </summary>
	static int PlaneTip(int ix, int iy)
	{
		return Host.Colliders("fieldPlane").Select(c => Engine.Existing<O_FieldPlane>(c.gameObject))
			.First(p => p.ix == ix && p.iy == iy).tip;
	}

	// A cell holding a piece that is not under ice.
	static string PieceCell(GameSession s)
	{
		// Scans columns 1 to 18 and, inside each, rows 1 to 14, so the first matching cell in
		// column order is taken. Substring(6) drops the leading "click " from the command, so
		// "click fieldPlane 7" gives "fieldPlane 7", a name that Drag can point at.
		for (int ix = 1; ix <= 18; ix++)
			for (int iy = 1; iy <= 14; iy++)
				if (O_Level.fieldDim2[ix, iy] > 0 && O_Level.fieldDim2[ix, iy] < 10 && O_Level.fieldDim3[ix, iy] == 0)
					return s.Click(ix, iy).Substring(6);
		throw new InvalidOperationException("no piece on the board");
	}

	[Fact]
	public void A_level_loads_its_board_console_and_tip_and_a_click_closes_the_tip()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			s.PlayAdventure();
			Assert.Equal(100, O_Menu.menuLevel);
			Assert.Equal(1, O_Level.fieldDim2[1, 3]);
			Assert.Equal(501, O_Level.fieldDim[1, 3]);
			Assert.Equal(101, O_Level.fieldDim[4, 3]);
			string screen = s.Screen();
			Assert.Contains("M_Console/textLevelNumber: 1", screen);
			Assert.Contains("M_Console/text_TL3_1: 3", screen);
			Assert.Contains("_Tips/textOb: Click three", screen);
			// A press and release with no target closes the tip; after the 2 s wait the screen no
			// longer lists any _Tips object.
			Assert.DoesNotContain("_Tips", s.Run("point", "down", "up", "wait 2", "show"));
			// the level clock keeps real time
			float time = O_M_Console.timeGameplay;
			s.Run("wait 10");
			Assert.InRange(O_M_Console.timeGameplay - time, 9.9f, 10.1f);
		}
	}

	[Fact]
	public void A_group_of_three_clears_scores_and_the_board_falls_and_refills_while_a_pair_stays()
	{
		using (GameSession s = GameSession.AtMenu(secondLevel))
		{
			s.PlayAdventure();
			// This first click is checked only by the value the cell keeps and by the accuracy
			// counter, which reaches 1.
			s.Run(s.Click(3, 4), "wait 1");
			Assert.Equal(4, O_Level.fieldDim2[3, 4]);
			Assert.Equal(1, O_Gameplay.accuracyAmateurTrophy7);

			s.Run(s.Click(1, 2), "wait 1.5");
			// The group of three gives playerScoreTemp 130, the same score the pause test finds
			// saved as adventureScore; the range 1 to 9 below means each cell of row 2, columns 1
			// to 3, holds a piece again.
			Assert.Equal(3f, O_M_LevelResult.piecesDestroyed);
			Assert.Equal(130f, O_Gameplay.playerScoreTemp);
			for (int ix = 1; ix <= 3; ix++) Assert.InRange(O_Level.fieldDim2[ix, 2], 1, 9);
			// the coin beside the group went off and a piece fell into its cell
			Assert.InRange(O_Level.fieldDim2[2, 3], 1, 9);
		}
	}

	[Fact]
	public void Blasts_take_a_hit_off_the_blocks_beside_them_and_break_the_ice()
	{
		using (GameSession s = GameSession.AtMenu(secondLevel))
		{
			s.PlayAdventure();
			// Each blast is given 1.5 s before the board is read; the tips of the planes next to
			// it show the hit the block took.
			s.Run(s.Click(1, 2), "wait 1.5");
			Assert.Equal(202, PlaneTip(1, 3));
			s.Run(s.Click(1, 4), "wait 1.5");
			Assert.Equal(1, O_Level.fieldDim[1, 3]);
			Assert.Equal(302, PlaneTip(1, 5));
			// After the second blast one block is left on the level.
			Assert.Equal(1, O_Level.amountBlock);
			s.Run(s.Click(3, 3), "wait 1.5");
			// fieldDim3 is the layer PieceCell treats as ice; zero at (4, 4) and (5, 4) means the
			// third blast broke it there.
			Assert.Equal(0, O_Level.fieldDim3[4, 4]);
			Assert.Equal(0, O_Level.fieldDim3[5, 4]);
		}
	}

	[Fact]
	public void The_coin_bonus_and_the_freed_artifact_fly_to_the_console_and_the_level_ends_at_the_mirror()
	{
		using (GameSession s = GameSession.AtMenu(secondLevel))
		{
			s.PlayAdventure();
			// The 4 s wait lets the coin bonus reach the console before amountCouns is read.
			s.Run(s.Click(1, 2), "wait 4");
			Assert.Equal(1, O_Gameplay.amountCouns);
			// No wait follows this click; Until drives frames for up to 15 s of game time until
			// menuLevel reaches 81.
			s.Run(s.Click(3, 3));
			s.Until(() => O_Menu.menuLevel == 81, 15);
			Assert.Equal(10, Player.adventureAmountClover);
			// The mirror screen shows its close button, and closing it leads to 92, the value the
			// result tests wait for.
			Assert.Contains("M_Mirror/bClose", s.Run("wait 2", "show"));
			s.Run("click bClose", "wait 2");
			Assert.Equal(92, O_Menu.menuLevel);
		}
	}

	[Fact]
	public void A_finished_level_counts_its_result_and_goes_on_to_the_next_level_saved()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			s.PlayAdventure();
			// On the first level a single click on (1, 3) is expected to end the level; Until then
			// allows 10 s to reach 92.
			s.Run(s.Click(1, 3));
			s.Until(() => O_Menu.menuLevel == 92, 10);
			Assert.Contains("M_LevelResult/textTotalScore2", s.Run("wait 1", "click bClose", "wait 1", "show"));
			Assert.Equal(3f, O_M_LevelResult.piecesDestroyed);
			Assert.Equal(1f, O_M_LevelResult.cellsDestroyed);
			Assert.Equal(1f, O_M_LevelResult.blocksDestroyed);
			s.Run("click bClose", "wait 2");
			// By the time the second close reaches menuLevel 12, the file on disk already holds
			// level 2.
			Assert.Equal(12, O_Menu.menuLevel);
			Assert.Equal(2, s.Saved("adventureCurrentLevel"));
		}
	}

	[Fact]
	public void Charged_magic_devices_dropped_on_the_board_do_their_work_and_coins_buy_charge_and_time()
	{
		// Ten charges of each device and two coins; only the score is set, so the player starts on
		// level 1, the new player's default.
		using (GameSession s = GameSession.AtMenu("adventureScore=100", "adventureAmountCouns=2", "adventureAmountClover=10",
			"adventureAmountDagger=10", "adventureAmountTorch=10", "adventureAmountMagicStick=10"))
		{
			s.PlayAdventure();
			// Drag presses on the device button and releases on the cell name built by Click; each
			// device count dropping to 0 shows its charge was used up.
			s.Drag("bMagic4", s.Click(2, 4).Substring(6));
			s.Run("wait 1");
			Assert.Equal(0, O_Gameplay.amountMagicStick);
			Assert.Equal(5f, O_M_LevelResult.piecesDestroyed);

			// The cell is chosen again before each device because every device changes the board.
			s.Drag("bMagic3", PieceCell(s));
			Assert.Equal(0, O_Gameplay.amountTorch);
			Assert.Contains(Engine.SceneObjects, g => g.name == "burningingPiece");
			s.Run("wait 4");

			s.Drag("bMagic2", PieceCell(s));
			Assert.Equal(0, O_Gameplay.amountDagger);
			Assert.Contains(Engine.SceneObjects, g => g.name == "daggerTrail");
			s.Run("wait 3");

			s.Drag("bMagic1", PieceCell(s));
			Assert.Equal(0, O_Gameplay.amountClover);
			s.Run("wait 0.5");
			Assert.Contains(Engine.SceneObjects, g => Engine.Existing<O_Piece>(g) != null && Engine.Existing<O_Piece>(g).levelBehaviour == 5001);
			s.Run("wait 5");

			float time = O_M_Console.timeGameplay;
			s.Drag("bCoin", "bCoinTime");
			// Buying time with a coin lowers timeGameplay by 9.8 to 9.9 s from the value read just
			// before.
			Assert.InRange(O_M_Console.timeGameplay, time - 9.9f, time - 9.8f);
			s.Drag("bCoin", "bMagic1");
			// The second coin gives the clover a charge of 2 and leaves none of the two coins.
			Assert.Equal(2, O_Gameplay.amountClover);
			Assert.Equal(0, O_Gameplay.amountCouns);
		}
	}

	[Fact]
	public void A_found_trophy_goes_to_game_center_and_adds_5000_before_the_result()
	{
		using (GameSession s = GameSession.AtMenu("trophyFounded_8=1"))
		{
			s.PlayAdventure();
			// With trophy 8 already found, finishing the level is expected to report the
			// sharpshooter achievement and set trophyFounded[6], and the level score shown after
			// the result reads 5820.
			s.Run(s.Click(1, 3));
			s.Until(() => O_Menu.menuLevel == 92, 15);
			Assert.Contains("GC_SendAchievements sharpshooter_HD 100", s.Output);
			Assert.Equal(1, Player.trophyFounded[6]);
			Assert.Contains("textLevelScore2: 5820", s.Run("wait 5", "show"));
		}
	}

	[Fact]
	public void In_action_the_time_runs_out_and_trying_again_gives_one_coin_more()
	{
		using (GameSession s = GameSession.AtMenu("adventureDifficulty=2", "adventureScore=100", "adventureAmountCouns=3"))
		{
			s.PlayAdventure();
			// The press only closes the tip; nothing else is played, so on the action difficulty
			// the clock is left to run out within 150 s.
			s.Run("point", "down", "up");
			s.Until(() => O_Menu.menuLevel == 97, 150);
			// Until waits for 97 and then for 96, and the time-is-up table is read in the second
			// state.
			s.Until(() => O_Menu.menuLevel == 96, 10);
			Assert.Contains("M_TimeIsUpTable/textTimeIsOver", s.Run("wait 1", "show"));
			s.Run("click bClose", "wait 3");
			Assert.Equal(100, O_Menu.menuLevel);
			// Trying again from that table gives four coins, one more than the three in the file.
			Assert.Equal(4, O_Gameplay.amountCouns);
		}
	}

	[Fact]
	public void Pause_resumes_sets_the_volume_and_main_menu_saves_the_game()
	{
		using (GameSession s = GameSession.AtMenu(secondLevel))
		{
			s.PlayAdventure();
			s.Run(s.Click(1, 2), "wait 3", "click btn_Menu", "wait 2");
			Assert.Equal(91, O_Menu.menuLevel);
			// The sound slider is released at x 224, the same position that sets the music volume
			// to 0 in the options test.
			s.Run("point M_GamePause/bSoundVolume", "down", "mouse 224 400", "up", "click bClose", "wait 2");
			Assert.Equal(0f, O_Menu.soundVolume);
			Assert.Equal(100, O_Menu.menuLevel);
			// Escape opens the pause screen at 91, and a second Escape goes back to the level at
			// 100.
			s.Run("key Escape", "wait 2");
			Assert.Equal(91, O_Menu.menuLevel);
			s.Run("key Escape", "wait 2");
			Assert.Equal(100, O_Menu.menuLevel);
			s.Run("click btn_Menu", "wait 2", "click bMainMenu", "wait 3");
			Assert.Equal(1, O_Menu.menuLevel);
			// Leaving through the main menu button writes the score to disk; 130 matches the score
			// reached after the same click in the group test.
			Assert.Equal(130, s.Saved("adventureScore"));
		}
	}

	[Fact]
	public void F1_shows_the_help_over_the_level_and_F1_goes_back()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			s.PlayAdventure();
			Assert.Contains("M_Help/page1/text1", s.Run("key F1", "wait 2", "show"));
			Assert.Equal(95, O_Menu.menuLevel);
			s.Run("key F1", "wait 2");
			Assert.Equal(100, O_Menu.menuLevel);
		}
	}

	[Fact]
	public void Level_six_asks_for_a_rating_and_starts_when_answered_later_and_level_ten_keeps_the_pay_wall()
	{
		using (GameSession s = GameSession.AtMenu("adventureCurrentLevel=6", "adventureScore=100"))
		{
			// On level 6 the rating prompt is printed and the level still starts; on level 10 play
			// stops at 17, the pay wall state MenuTests also reaches.
			s.PlayAdventure();
			Assert.Contains("bRateIt: rating prompt", s.Output);
			Assert.Equal(100, O_Menu.menuLevel);
			Assert.Equal(1, O_Level.fieldDim2[1, 3]);
		}
		using (GameSession s = GameSession.AtMenu("adventureCurrentLevel=10", "adventureScore=100"))
		{
			s.PlayAdventure();
			s.Run("wait 3");
			Assert.Equal(17, O_Menu.menuLevel);
		}
	}

	[Fact]
	public void After_level_sixty_the_congratulations_save_and_return_to_the_menu()
	{
		using (GameSession s = GameSession.AtMenu("adventureCurrentLevel=60", "adventureScore=100"))
		{
			s.PlayAdventure();
			s.Run(s.Click(1, 3));
			s.Until(() => O_Menu.menuLevel == 92, 10);
			// Two closes pass the result screens, and Until then allows 20 s to reach the
			// congratulations state 98.
			s.Run("wait 1", "click bClose", "wait 1", "click bClose");
			s.Until(() => O_Menu.menuLevel == 98, 20);
			Assert.Contains("M_CongratulationsTable/text", s.Run("wait 1", "show"));
			s.Run("click bClose", "wait 3");
			Assert.Equal(1, O_Menu.menuLevel);
			// After the congratulations the file is back on level 1, with trophyFounded_1 set.
			Assert.Equal(1, s.Saved("adventureCurrentLevel"));
			Assert.Equal(1, s.Saved("trophyFounded_1"));
		}
	}

	[Fact]
	public void Arcade_turns_its_episodes_sets_the_difficulty_and_starts_a_level()
	{
		using (GameSession s = GameSession.AtMenu("trophyFounded_0=1"))
		{
			// The arcade opens on levels 1-20 and bNext turns to 21-40; bAction and bRelax then
			// set arcadeDifficulty to 2 and 1.
			Assert.Contains("M_Arcade/textLevels: 1-20", s.Run("click bArcade", "wait 2", "show"));
			Assert.Contains("M_Arcade/textLevels: 21-40", s.Run("click bNext", "wait 0.5", "show"));
			s.Run("click bPrev", "click bAction");
			Assert.Equal(2, Player.arcadeDifficulty);
			s.Run("click bRelax", "click bLevel1", "wait 3");
			Assert.Equal(1, Player.arcadeDifficulty);
			Assert.Equal("Arcade", O_Gameplay.gameMode);
			Assert.Equal(100, O_Menu.menuLevel);
			Assert.Equal(1, O_Level.fieldDim2[1, 3]);
		}
	}

	[Fact]
	public void A_finished_arcade_level_goes_on_to_the_next_level_from_its_file()
	{
		using (GameSession s = GameSession.AtMenu("trophyFounded_0=1"))
		{
			s.Run("click bArcade", "wait 2", "click bLevel1", "wait 3");
			// The 10 s wait covers the end of the first arcade level; after the close, the level
			// named "Arcade 2" is loaded.
			s.Run(s.Click(1, 3), "wait 10", "click bClose", "wait 6");
			Assert.Equal("Arcade 2", O_Level.levelName);
			Assert.Contains("M_Console/textLevelNumber: 2", s.Screen());
			float score = O_Gameplay.playerScoreTemp;
			s.Run(s.Click(1, 3), "wait 1");
			Assert.True(O_Gameplay.playerScoreTemp > score);
		}
	}

	[Fact]
	public void The_trophy_way_opens_with_all_trophies_plays_its_first_level_and_a_board_without_moves_shows_no_moved()
	{
		using (GameSession s = GameSession.AtMenu("trophyFounded_0=1", "trophyFounded_1=1", "trophyFounded_2=1", "trophyFounded_3=1",
			"trophyFounded_4=1", "trophyFounded_5=1", "trophyFounded_6=1", "trophyFounded_7=1", "trophyFounded_8=1"))
		{
			s.Run("click bTrophyWay", "wait 2", "click bPlay", "wait 2");
			Assert.Equal(11, O_Menu.menuLevel);
			s.Run("click bLevel1", "wait 3");
			// On the trophy way's first level one click on (1, 1) gives a score of 20.
			s.Run(s.Click(1, 1), "wait 1");
			Assert.Equal("TrophyWay", O_Gameplay.gameMode);
			Assert.Equal(20f, O_Gameplay.playerScoreTemp);
			s.Run("wait 9", "click bClose");
			Assert.Equal("Trophy Way 2", O_Level.levelName);
			// The text after "--- board ---" is kept from before and after the no-moves notice, so
			// the test can show that the board was reshuffled.
			string board = s.Run("wait 1", "show").Split("--- board ---")[1];
			Assert.Contains("over the board: _NoMoved", s.Run("wait 2", "show"));
			string reshuffled = s.Run("wait 8", "show").Split("--- board ---")[1];
			Assert.DoesNotContain("_NoMoved", reshuffled);
			Assert.NotEqual(board, reshuffled);
			// Past its first line, the reshuffled board text contains no "=." entry.
			Assert.DoesNotContain("=.", reshuffled.Substring(reshuffled.IndexOf('\n', 1)));
		}
	}
}
