// The start: does the engine player's part and no more. It builds the game's scenes (which scripts sit
// on which named objects), says which scripts sit on which prefabs, points Application.dataPath at
// 002_Assets, loads the first scene, runs frames and feeds the commands it reads from stdin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// Host process: builds scenes and prefabs, then drives frames from stdin commands.
/// </summary>
public static class Host
{
	static readonly string[] tables = {
		"M_Menu", "M_Options", "M_Profiles", "M_ProfDelete", "M_ProfNew", "M_Scores", "M_Help", "M_NewPlayer",
		"M_Console", "M_GamePause", "M_Quit", "M_Adventure", "M_Arcade", "M_TrophyWay", "M_Relax", "M_LevelResult",
		"M_LevelComplete", "M_Difficulty", "M_TimeIsUpTable", "M_TimeIsUp", "M_Congratulations",
		"M_CongratulationsTable", "M_ArcadeTW", "M_Mirror", "M_Extras", "M_ExtrasAM", "M_BuyNow",
		"M_BuyNowELVINEX", "M_RateItNow", "M_ResetGame", "M_Credits" };

	public static int Main(string[] args)
	{
		// The argument "font" opens the font test scene instead of Loading.
		Start(args.Contains("font") ? "Test_Font" : "Loading");
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null)
		{
			// Each command is echoed with "> " so output lines up with input.
			Console.WriteLine("> " + line);
			Command(line.Trim());
		}
		return 0;
	}

	// Sets the engine up for the game and loads its first scene ("Loading", or "Test_Font").
	public static void Start(string scene)
	{
		// The game keeps its config under the user's application-data folder, as the editor does on Windows.
		Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify));
		// Reset comes first so registrations from an earlier Start do not carry over.
		Engine.Reset();
		Engine.dataPath = FindAssets();
		Engine.assetKinds["Audio/"] = typeof(AudioClip);
		Engine.assetKinds["Menu/Cursor/"] = typeof(Texture2D);
		Engine.RegisterScene("Loading", Loading);
		Engine.RegisterScene("_Gameplay", Gameplay);
		Engine.RegisterScene("Test_Font", TestFont);
		Prefabs();
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	static string FindAssets()
	{
		// Walks up from the binary's folder. If no 002_Assets is found, it falls back to
		// 002_Assets relative to the current directory.
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "002_Assets"))) return Path.Combine(d.FullName, "002_Assets");
		return Path.GetFullPath("002_Assets");
	}

	static void Loading()
	{
		Engine.SceneObject("/M_Loading/M_Loading");
		Engine.SceneObject("/M_Loading").AddComponent<O_M_Loading>();
	}

	static void Gameplay()
	{
		GameObject menu = Engine.SceneObject("/_Menu");
		menu.AddComponent<Player>();
		menu.AddComponent<mat>();
		menu.AddComponent<res>();
		Engine.SceneObject("/_Menu/M_Camera").AddComponent<O_Audio>();
		Engine.SceneObject("/CallUnityCode").AddComponent<CallUnityCode>();
		Engine.SceneObject("/_Menu/M_BG/M_Ramka");
		Engine.SceneObject("/_Menu/M_BG").AddComponent<O_M_BG>();
		Engine.SceneObject("/_Menu/Cursor").AddComponent<O_Cursor>();
		foreach (string back in new[] { "M_NewPlayer", "M_Profiles", "M_Options" })
			Engine.SceneObject("/_Menu/" + back + "/" + back + "/Back");
		// O_Gameplay updates before the tables: a result table's menu level 100 reaches O_Menu, which
		// creates the next level, before O_Gameplay reads it.
		Engine.SceneObject("/_Gameplay/Temporary");
		Engine.SceneObject("/_Gameplay").AddComponent<O_Gameplay>();
		Engine.SceneObject("/_Gameplay/Editor").AddComponent<O_Editor>();
		// Each table object gets the script named "O_" plus its name, e.g. O_M_Menu.
		foreach (string table in tables) Engine.SceneObject("/_Menu/" + table).AddComponent("O_" + table);
		Engine.SceneObject("/_Menu/Camera2d").AddComponent<TapControl>();
		menu.AddComponent<DetectLeaks>();
		menu.AddComponent<LoadIcon>();
		// O_Menu is added last.
		menu.AddComponent<O_Menu>();
	}

	// The font test scene: a text object with its font (blank art) and the bounds ConfigFont fits it to.
	static void TestFont()
	{
		GameObject text = Engine.SceneObject("/Test_Font");
		SpriteTextMesh mesh = text.AddComponent<SpriteTextMesh>();
		mesh.spriteFont = new Font();
		mesh.spriteFont.material = new Material();
		mesh.textBoundsWidth = 14f;
		mesh.textBoundsHeight = 10.5f;
		text.AddComponent<ConfigFont>();
	}

	static void Prefabs()
	{
		Engine.Prefab("Prefabs/Level", typeof(O_Level));
		Engine.Prefab("Prefabs/M_Tips", typeof(O_M_Tips));
		// The clips are art that is not here: the parts they move stand where the clips take them.
		foreach (int n in new[] { 1, 3, 4, 5, 6, 7, 8, 9 })
			Engine.Prefab("Prefabs/M_Trophy0" + n, typeof(O_M_Trophy01)).transform.Find("M_Trophy0" + n + "/plane").localPosition = new Vector3(0f, -4f, 0f);
		Engine.Prefab("Bonuses/Prefabs/Bonus200", typeof(O_Bonus1000));
		Engine.Prefab("Bonuses/Prefabs/Bonus1000", typeof(O_Bonus1000));
		Engine.Prefab("Prefabs/M_NoMoved", typeof(O_M_NoMoved)).transform.Find("M_NoMoved").localPosition = new Vector3(0f, -1f, 0f);
		Engine.Prefab("Prefabs/Butterfly_Hint", typeof(O_Butterfly_Hint));
		Engine.Prefab("Prefabs/Butterfly_Artifact", typeof(O_Butterfly_Artifact));
		Engine.Prefab("Prefabs/M_Page", typeof(O_M_Page));
		Engine.Prefab("Prefabs/FX/Blast", typeof(O_Blast));
		foreach (string fx in new[] { "Fireworks", "Sparks", "Sparks2" }) Engine.Prefab("Prefabs/FX/" + fx, typeof(O_Sparks));
		Engine.Prefab("Prefabs/FX/Sparkle", typeof(O_Sparkle));
	}

	// ------------------------------------------------------------------------ input commands
	public static void Command(string line)
	{
		// Repeated spaces are ignored when splitting into words.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			// The invariant culture makes "0.5" parse the same under every locale.
			case "wait": Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "point": Point(w); Engine.Frame(); break; // without a name: at nothing
			case "click":
				if (!Point(w)) break;
				// A click is one frame with the button down and one with it up.
				Engine.Button(true); Engine.Frame();
				Engine.Button(false); Engine.Frame();
				break;
			case "mouse": Engine.Mouse(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture)); Engine.Frame(); break;
			case "down": Engine.Button(true); Engine.Frame(); break;
			case "up": Engine.Button(false); Engine.Frame(); break;
			case "key":
				// Keys join with '+' and must be exact KeyCode names; Enum.Parse throws on
				// anything else.
				Engine.Press(w[1].Split('+').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k)).ToArray());
				Engine.Frame();
				Engine.ReleaseKeys(); Engine.Frame();
				break;
			// Everything after "type " is typed verbatim, spaces included.
			case "type": Engine.Type(line.Substring(5)); Engine.Frame(); break;
			case "send":
				GameObject target = GameObject.Find(Native.Plugin.callbackObject);
				// The argument is the rest of the line from the third word, spaces kept, e.g.
				// "send _X a  b" passes "a  b". The search starts past "send " and the method
				// name. Without an argument the method gets an empty string.
				if (target != null) target.SendMessage(w[1], w.Length > 2 ? line.Substring(line.IndexOf(w[2], 5 + w[1].Length)) : string.Empty);
				Engine.Frame();
				break;
			case "show": Show(); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("commands: wait S, click NAME [N], point NAME [N], mouse X Y, down, up, key KEY[+KEY], type TEXT, show, send METHOD [ARG], quit"); break;
		}
	}

	// Points at the N-th collider within reach whose path ends with NAME.
	static bool Point(string[] w)
	{
		Engine.pointed = null;
		if (w.Length < 2) return false;
		// N counts from 1; int.Parse throws if it is not a number.
		int n = w.Length > 2 ? int.Parse(w[2]) : 1;
		Engine.pointed = Colliders(w[1]).Skip(n - 1).FirstOrDefault();
		if (Engine.pointed == null) Console.WriteLine("nothing named " + w[1] + " to point at");
		return Engine.pointed != null;
	}

	public static IEnumerable<Collider> Colliders(string name)
	{
		foreach (GameObject g in Engine.SceneObjects)
		{
			// Matches an exact name or a path ending in "/NAME", so "Back" does not match
			// ".../BigBack".
			Collider c = Engine.Reachable(g) && (g.name == name || Engine.PathOf(g).EndsWith("/" + name)) ? Engine.Existing<Collider>(g) : null;
			if (c != null && c.enabled) yield return c;
		}
	}

	// The screen as text: every shown text, then the board while a level is on.
	public static void Show()
	{
		Console.WriteLine("--- screen ---");
		foreach (GameObject g in Engine.SceneObjects)
		{
			// Inactive objects, hidden objects and blank texts are left out.
			SpriteTextMesh t = g.active ? Engine.Existing<SpriteTextMesh>(g) : null;
			if (t != null && !string.IsNullOrEmpty(t.text.Trim()) && Engine.Shown(g))
				Console.WriteLine(Engine.PathOf(g) + ": " + t.text.Replace("\n", " / "));
		}
		// The board is printed only while a level object is active and the menu is at level 100.
		if (O_Level.level != null && O_Level.level.active && O_Menu.menuLevel == 100) Board();
	}

	// One row per board line: "N=x" for the N-th clickable cell, x its content
	// (a piece's tip, B bonus, A artifact, # block, * ice, . nothing), then what lies over the board.
	static void Board()
	{
		Dictionary<int, int> number = new Dictionary<int, int>();
		int n = 0;
		foreach (Collider c in Colliders("fieldPlane"))
		{
			O_FieldPlane p = Engine.Existing<O_FieldPlane>(c.gameObject);
			n++;
			// Key is ix*100+iy, e.g. cell (3, 7) gives 307.
			if (p != null) number[p.ix * 100 + p.iy] = n;
		}
		Console.WriteLine("--- board ---");
		// The board spans rows 1..14 and columns 1..18.
		for (int iy = 1; iy <= 14; iy++)
		{
			List<string> row = new List<string>();
			for (int ix = 1; ix <= 18; ix++)
			{
				int plane = O_Level.fieldDim[ix, iy], piece = O_Level.fieldDim2[ix, iy];
				// Cells with neither plane nor piece are skipped, so rows are not aligned by
				// column.
				if (plane == 0 && piece == 0) continue;
				// Checks run in order. A plane outside 500..599 above 100 shows "#", e.g. 301; 500
				// and 599 show ".".
				string mark = piece >= 700 ? "A" : piece > 100 ? "B" : piece > 0 ? piece.ToString() : plane > 100 && (plane < 500 || plane > 599) ? "#" : ".";
				if (O_Level.fieldDim3[ix, iy] != 0) mark += "*";
				int k;
				row.Add((number.TryGetValue(ix * 100 + iy, out k) ? k + "=" : "") + mark);
			}
			if (row.Count > 0) Console.WriteLine(string.Join(" ", row));
		}
		// The game names what it lays over the board with a leading "_" (tips, trophies, no moves, ...).
		foreach (Transform t in O_Level.levelTransform)
			if (t.gameObject.active && t.name.StartsWith("_")) Console.WriteLine("over the board: " + t.name);
	}
}
