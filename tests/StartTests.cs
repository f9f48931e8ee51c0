/*
 * Checks a clean start to the main menu, the player file round trip through Player.Save and
 * Player.Load, the plist loader's error result and the sprite font's lookups from FontDict.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class StartTests
{
	[Fact]
	public void The_game_starts_at_the_main_menu_opens_options_and_quits_saving_its_files()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			string menu = s.Screen();
			Assert.Contains("M_Menu/bAdventure: Adventure", menu);
			Assert.Contains("M_Menu/bOptions: Options", menu);
			Assert.Contains("M_Options/textOptions: Options", s.Run("click bOptions", "wait 2", "show"));
			Assert.Contains("M_Menu/bOptions: Options", s.Run("key Escape", "wait 2", "show"));
			s.Run("quit");
			Assert.True(Engine.quitting);
			Assert.True(File.Exists(Path.Combine(s.Config, "Config.plist")));
			Assert.True(File.Exists(Path.Combine(s.Config, "Player_1_Player", "Player.plist")));
		}
	}

	[Fact]
	public void A_new_player_is_saved_and_loaded_back_with_every_value_and_type()
	{
		using (GameSession s = GameSession.AtMenu())
		{
			Hashtable file = new Hashtable();
			// LoadPlistFromFile returns an empty string on success; the values are the new
			// player's defaults, with int and string types kept.
			Assert.Equal("", PListSerializer.LoadPlistFromFile(Path.Combine(s.Config, "Player_1_Player", "Player.plist"), file));
			Assert.Equal(1, file["adventureCurrentLevel"]);
			Assert.Equal(-1, file["arcadeAmountClover"]);
			Assert.Equal("", file["trophywayUnfinishedLevel"]);
			Assert.Equal(0, file["trophyFounded_8"]);

			// Each value is saved, overwritten in memory and loaded again, so the assertions pass
			// only if Load reads back what Save wrote.
			Player.adventureScore = 1234;
			Player.arcadeUnfinishedLevel = "Arcade/3";
			Player.trophyFounded[8] = 1;
			Player.Save(1);
			Player.adventureScore = 0;
			Player.arcadeUnfinishedLevel = null;
			Player.trophyFounded[8] = 0;
			Player.Load(1);
			Assert.Equal(1234, Player.adventureScore);
			Assert.Equal("Arcade/3", Player.arcadeUnfinishedLevel);
			Assert.Equal(1, Player.trophyFounded[8]);
		}
	}

	[Fact]
	public void A_missing_or_broken_file_is_reported_and_loads_nothing()
	{
		Hashtable hash = new Hashtable();
		// A non-empty result means failure, both for a missing file and for a plist cut off inside
		// its dict; the hashtable stays empty.
		Assert.NotEqual("", PListSerializer.LoadPlistFromFile(Path.Combine(Path.GetTempPath(), "no-such.plist"), hash));
		string broken = Path.GetTempFileName();
		File.WriteAllText(broken, "<plist><dict><key>a</key>");
		Assert.NotEqual("", PListSerializer.LoadPlistFromFile(broken, hash));
		Assert.Empty(hash);
		File.Delete(broken);
	}

	[Fact]
	public void The_sprite_font_takes_cells_and_widths_from_FontDict()
	{
		// dataPath points four folders above the test binaries at 002_Assets, so FontDict.Reload
		// reads the font data from there.
		Engine.dataPath = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../002_Assets"));
		FontDict.Reload();
		SpriteFontDecode font = SpriteFontDecode.Create();
		Rect a = font.GetSpriteUV('A');
		// 'A' is at x 1/16 and y 1 - 5/16 with a width of 1/16, and a character not in the dict
		// maps to x 13/16.
		Assert.Equal(1f / 16f, a.x, 4);
		Assert.Equal(1f - 5f / 16f, a.y, 4);
		Assert.Equal(1f / 16f, a.width, 4);
		Assert.Equal(1f, font.GetFontWidth('A'));
		Rect unknown = font.GetSpriteUV('\u00e9');
		Assert.Equal(13f / 16f, unknown.x, 4);
	}
}
