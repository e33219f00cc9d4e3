using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A reset engine with prefs in a fresh folder, driven through player/'s command runner.</summary>
public sealed class Game
{
	readonly StringWriter output = new StringWriter();
	readonly Runner runner;
	public readonly string DataDir = Path.Combine(Path.GetTempPath(), "unicycle-" + Guid.NewGuid().ToString("N"));

	public Game(string firstScene = "START", bool debug = false, params string[] prefs)
	{
		// Prefs saved before the game starts (key, value, ...), as earlier sessions would leave them.
		Engine.Reset(DataDir);
		for (int i = 0; i + 1 < prefs.Length; i += 2)
			if (int.TryParse(prefs[i + 1], out int number)) PlayerPrefs.SetInt(prefs[i], number);
			else PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		runner = new Runner(debug, DataDir, output, firstScene);
	}

	/// <summary>Runs the commands; returns what the player printed for them.</summary>
	public string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (var command in commands) runner.Execute(command);
		return output.ToString();
	}

	/// <summary>Boots START and taps through the title to the menu.</summary>
	public Game ToMenu()
	{
		Run("wait 1", "tap", "wait 3");
		return this;
	}

	/// <summary>A steady rider: hold and release every 0.2 s keeps the wheel under 30 rpm.</summary>
	public static string[] Ride(double seconds) =>
		Enumerable.Repeat(new[] { "hold", "wait 0.18", "release", "wait 0.18" }, (int)Math.Round(seconds / 0.4)).SelectMany(c => c).ToArray();

	public static string Pref(string key) => Engine.Prefs.FirstOrDefault(p => p.Key == key).Value;
	public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
	public static T Get<T>(string name) where T : Component => (T)Find(name).GetComponent(typeof(T));
}
