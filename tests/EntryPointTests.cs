/*
 * Drives the native callbacks, a font test scene and the load icon through a GameSession, checking
 * static game state and files on disk after each step. Each test opens its own session, so the
 * statics and the config folder start fresh, and the text Run returns holds only what those
 * commands printed.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class EntryPointTests
{
	[Fact]
	public void Native_callbacks_log_start_the_level_return_to_the_menu_and_quit()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			// Set first so the assertion after the callback shows that a successful save clears
			// it.
			Native.Plugin.indicatorShown = true;
			Assert.Contains("Complete save!", s.Run("send _LoadWallPaperComplete"));
			Assert.False(Native.Plugin.indicatorShown);
			Assert.Contains("Error Save!", s.Run("send _LoadWallPaperComplete disk full"));
			Assert.Contains("_RateItTapped()", s.Run("send _RateItTapped"));
			s.Run("send _DashBoardReturnToMainMenu", "wait 1");
			Assert.Equal(1, O_Menu.menuLevel);

			s.Run("click bAdventure", "wait 2", "click bClose", "wait 2", "send _ReturnToGameplay", "wait 3");
			Assert.Equal(100, O_Menu.menuLevel);
			Assert.Equal(1, O_Level.fieldDim2[1, 3]);
			// Deleted while the level runs, so the existence check below proves that returning to
			// the main menu writes the player file again.
			File.Delete(s.PlayerFile);
			s.Run("send _DashBoardReturnToMainMenu", "wait 2");
			Assert.Equal(1, O_Menu.menuLevel);
			Assert.True(O_Level.level == null);
			Assert.True(File.Exists(s.PlayerFile));

			// Removed in the same way, so the check after the back button's quit proves the config
			// is saved on the way out.
			File.Delete(Path.Combine(s.Config, "Config.plist"));
			s.Run("send _BackButtonPressed");
			Assert.True(Engine.quitting);
			Assert.True(File.Exists(Path.Combine(s.Config, "Config.plist")));
		}
	}

	[Fact]
	public void The_font_test_scene_shows_its_text_fitted_to_its_bounds_and_space_reloads_it()
	{
		using (GameSession s = new GameSession("Test_Font"))
		{
			Assert.Contains("Test_Font: The quick brown fox", s.Screen());
			SpriteTextMesh text = Engine.Existing<SpriteTextMesh>(GameObject.Find("Test_Font"));
			Assert.InRange(text.textWidth, 13.99f, 14.01f);
			Assert.InRange(text.textHeight, 0.1f, 10.51f);
			Assert.Contains("Loaded texts", s.Run("key Space"));
		}
	}

	[Fact]
	public void The_load_icon_comes_and_goes_and_the_leak_counter_counts_the_level()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			Assert.NotNull(LoadIcon.iconPrefab);
			LoadIcon.Create();
			Assert.True(LoadIcon.icon != null);
			LoadIcon.Delete();
			s.Run("wait 0.1");
			Assert.True(LoadIcon.icon == null);

			s.PlayAdventure();
			DetectLeaks leaks = Engine.Existing<DetectLeaks>(GameObject.Find("/_Menu"));
			// levelAmount is private, so it is read by reflection; the test expects it to equal
			// the number of direct children under the level transform.
			int counted = (int)typeof(DetectLeaks).GetField("levelAmount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(leaks);
			int children = 0;
			foreach (Transform t in O_Level.levelTransform) children++;
			Assert.Equal(children, counted);
		}
	}
}
