using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game in this process from its first scene, as the host does: the config folder is a fresh
// temporary directory, and every static field of the game starts again from its first value.
public sealed class GameSession : IDisposable
{
	static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RememberFirstValues()
	{
		foreach (Type t in typeof(O_Menu).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = Fresh(f.GetValue(null));
	}

	static object Fresh(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		if (v is ICloneable && !(v is string)) return ((ICloneable)v).Clone();
		if (v is System.Collections.IEnumerable && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	readonly string root = Path.Combine(Path.GetTempPath(), "season-match-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	public GameSession(string scene = "Loading", Action<string> before = null)
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
		Directory.CreateDirectory(Config);
		foreach (KeyValuePair<FieldInfo, object> f in firstValues) f.Key.SetValue(null, Fresh(f.Value));
		Native.Plugin.Reset();
		if (before != null) before(Config);
		Console.SetOut(output);
		Host.Start(scene);
	}

	public string Config { get { return Path.Combine(root, "GalbeTo", "Season Match"); } }

	// Everything printed so far.
	public string Output { get { return output.ToString(); } }

	// Types the commands in, as a player at the host's prompt; gives back what they printed.
	public string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands) Host.Command(c);
		return output.ToString().Substring(from);
	}

	public string Screen() { return Run("show"); }

	// Starts the game and waits until the main menu is up.
	public static GameSession AtMenu(Action<string> before = null)
	{
		GameSession s = new GameSession("Loading", before);
		s.Run("wait 20");
		Assert.True(O_Menu.menuLevel == 1, "no main menu:\n" + s.Output);
		return s;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.True(Engine.exceptions == 0, "exceptions were printed:\n" + Output);
		Directory.Delete(root, true);
	}
}
