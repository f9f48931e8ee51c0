using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game in this process from its first scene, as the host does: the config folder is a fresh
// temporary directory, and every static field of the game starts again from its first value.
public sealed class GameSession : IDisposable
{
	/// <summary>
	/// The value each static field of the game had when the tests started. Every session puts these
	/// back, so no test sees another test's state.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

	/// <summary>
	/// Runs once, before any test. Reading a field runs its type's static initializer, so what is
	/// kept is the value just after it.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RememberFirstValues()
	{
		// Constants and readonly fields are skipped because SetValue cannot restore them. Open
		// generic types are skipped because their fields have no value to read.
		foreach (Type t in typeof(O_Menu).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = Fresh(f.GetValue(null));
	}

	/// <summary>
	/// Gives a copy of v, so a session that changes an array or collection does not change the kept
	/// first value. The copy is shallow: nested arrays and objects stay shared.
	/// </summary>
	static object Fresh(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		// Strings are left alone: they cannot change.
		if (v is ICloneable && !(v is string)) return ((ICloneable)v).Clone();
		// Any other generic collection must have a constructor that takes the collection to copy.
		// If it has none, CreateInstance throws and every session fails.
		if (v is IEnumerable && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	readonly string root;
	/// <summary>
	/// False once Restart has handed the folder to the next session, so this session's Dispose
	/// leaves it in place.
	/// </summary>
	bool ownsRoot = true;
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	// A new machine, or with root the same one started again (the plug-in keeps what it knew).
	public GameSession(string scene = "Loading", string root = null)
	{
		// A new folder per session ("N" gives 32 hex digits, no dashes). The config and player
		// files of one test never meet another's.
		this.root = root ?? Path.Combine(Path.GetTempPath(), "season-match-" + Guid.NewGuid().ToString("N"));
		// The game's config goes under root, so Config and PlayerFile below point at what the game
		// writes.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.root);
		Directory.CreateDirectory(Config);
		// Restored before Host.Start so the first scene starts from first values. Each session
		// gets its own copy of them.
		foreach (KeyValuePair<FieldInfo, object> f in firstValues) f.Key.SetValue(null, Fresh(f.Value));
		// A restart keeps the plug-in's state, as a real machine would. Only a new machine clears
		// it.
		if (root == null) Native.Plugin.Reset();
		// Captured before Host.Start, so what the startup prints is in Output too.
		Console.SetOut(output);
		Host.Start(scene);
	}

	public string Config { get { return Path.Combine(root, "GalbeTo", "Season Match"); } }
	public string PlayerFile { get { return Path.Combine(Config, "Player_1_Player", "Player.plist"); } }

	// Everything printed so far.
	public string Output { get { return output.ToString(); } }

	// Types the commands in, as a player at the host's prompt; gives back what they printed.
	public string Run(params string[] commands)
	{
		// Run gives only what these commands printed: everything after the length the output had
		// before them.
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands) Host.Command(c);
		return output.ToString().Substring(from);
	}

	public string Screen() { return Run("show"); }

	// Runs frames until the condition holds (at most the given game time).
	public void Until(Func<bool> condition, float seconds)
	{
		// Steps one frame at a time, counting game time. The check after the loop fails with the
		// full output if the condition never held.
		for (float t = 0f; !condition() && t < seconds; t += Engine.frameTime) Engine.Frame();
		Assert.True(condition(), "still waiting after " + seconds + " s:\n" + Output);
	}

	// The click on the board cell (ix, iy), as "click fieldPlane N".
	public string Click(int ix, int iy)
	{
		// n is the 1-based position among the fieldPlane colliders. "click fieldPlane N" picks the
		// collider at that position in the same order.
		int n = 0;
		foreach (Collider c in Host.Colliders("fieldPlane"))
		{
			n++;
			O_FieldPlane p = Engine.Existing<O_FieldPlane>(c.gameObject);
			if (p.ix == ix && p.iy == iy) return "click fieldPlane " + n;
		}
		throw new InvalidOperationException("no cell " + ix + "," + iy);
	}

	// Drags from a button onto a board cell or another button.
	public void Drag(string from, string to)
	{
		Run("point " + from, "down", "point " + to, "up");
	}

	// A value of the player file as it is on disk.
	public object Saved(string key)
	{
		// Reads the file itself, not the Player fields in memory, so the checks see only what was
		// really written.
		Hashtable file = new Hashtable();
		PListSerializer.LoadPlistFromFile(PlayerFile, file);
		return file[key];
	}

	public bool Reachable(string name) { return Host.Colliders(name).Any(); }

	public GameSession Restart()
	{
		// The console goes back first, so a failed check here is reported on the real console.
		Console.SetOut(console);
		Assert.True(Engine.exceptions == 0, "exceptions were printed:\n" + Output);
		// The new session uses the same folder. This session must not delete it when disposed.
		ownsRoot = false;
		return new GameSession("Loading", root);
	}

	// Starts the game and waits for the main menu; "key=value" pairs make the player file by hand first.
	public static GameSession AtMenu(params string[] player)
	{
		GameSession s = new GameSession();
		// 20 s of game time is what the first scene needs to reach the main menu.
		s.Run("wait 20");
		if (player.Length > 0)
		{
			// Quitting makes the game write the player file, which is edited here and read back by
			// the restarted game.
			s.Run("quit");
			Hashtable h = new Hashtable();
			PListSerializer.LoadPlistFromFile(s.PlayerFile, h);
			// Every value is stored as an int. A pair without "=", or a value that is not a
			// number, throws here.
			foreach (string kv in player) h[kv.Split('=')[0]] = int.Parse(kv.Split('=')[1]);
			PListSerializer.SavePlistToFile(s.PlayerFile, h);
			s = s.Restart();
			s.Run("wait 20");
		}
		// Menu level 1 is the main menu.
		Assert.True(O_Menu.menuLevel == 1, "no main menu:\n" + s.Output);
		return s;
	}

	// From the main menu through the Adventure screens into the player's current level.
	public void PlayAdventure()
	{
		Run("click bAdventure", "wait 2");
		// The screen at menu level 9 does not always come up. Close it only when it is there.
		if (O_Menu.menuLevel == 9) Run("click bClose", "wait 2");
		// bNext too is pressed only when it can be reached.
		if (Reachable("bNext")) Run("click bNext", "wait 1");
		Run("click bPlay", "wait 3");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (ownsRoot && Directory.Exists(root)) Directory.Delete(root, true);
		// Checked after the console and the folder are cleaned up, so a failing check still leaves
		// them cleaned up.
		Assert.True(Engine.exceptions == 0, "exceptions were printed:\n" + Output);
	}
}
