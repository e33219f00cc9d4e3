// The start: builds each scene through Scenes, reads commands from standard input, one a line,
// drives the engine stand-in's frames and prints what the game draws.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// A flag anywhere among the arguments turns debug on.
		bool debug = args.Contains("--debug");
		int data = Array.IndexOf(args, "--data");
		// The word after --data is the data folder; if --data is missing or is the last argument,
		// a data folder under the current directory is used.
		string dataDir = data >= 0 && data + 1 < args.Length ? args[data + 1] : Path.Combine(Directory.GetCurrentDirectory(), "data");
		var runner = new Runner(debug, dataDir, Console.Out);
		string line;
		// The loop stops at end of input, or when Execute returns false after a quit command or
		// after the game asked to quit.
		while ((line = Console.ReadLine()) != null && runner.Execute(line)) { }
	}
}

/// <summary>Runs player commands against the live game; the tests drive the game through it.</summary>
public class Runner
{
	/// <summary>
	/// One frame at 60 frames a second; every wait and input step is counted in frames of this
	/// length.
	/// </summary>
	const float Step = 1f / 60;
	readonly TextWriter output;

	public Runner(bool debug, string dataDir, TextWriter output, string firstScene = "START")
	{
		this.output = output;
		// Reset must come first: it clears the Logged, PrefChanged and SceneLoaded handlers, so
		// subscribing before it would lose them. It also reloads prefs from dataDir.
		Engine.Reset(dataDir);
		Scenes.Debug = debug;
		Scenes.Clicks.Clear();
		Engine.SceneBuilder = Scenes.Build;
		Engine.SceneLoaded += name => output.WriteLine("scene " + name);
		Engine.Logged += text => output.WriteLine("log " + text);
		Engine.PrefChanged += (key, value) => output.WriteLine("pref " + key + " = " + value);
		// The builder and the handlers must be in place before this, so the first scene is built
		// and its "scene" line printed.
		Engine.LoadFirst(firstScene);
	}

	/// <summary>Runs one command line; false once the game has quit.</summary>
	public bool Execute(string line)
	{
		int hash = line.IndexOf('#');
		// Text after # is a comment. Words split on any whitespace, and runs of blanks give no
		// empty words.
		string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// A blank or comment-only line runs no frame and prints no screen.
		if (words.Length == 0) return !Engine.QuitRequested;
		// Numbers are read in the invariant culture, so the decimal point is always a dot. A
		// missing word gives the fallback; a word that is not a number makes float.Parse throw.
		float Arg(int i, float fallback) => words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : fallback;
		switch (words[0])
		{
			// For example, "wait 0.5" runs 30 frames, and "wait" alone runs one frame, because
			// Frames never runs fewer than one.
			case "wait": Frames(Arg(1, 0)); break;
			// Without coordinates, the tap lands at the centre of the screen.
			case "tap": Tap(Arg(1, Screen.width / 2f), Arg(2, Screen.height / 2f)); break;
			// Hold presses without releasing; a later "release" ends it, so the game can watch a
			// held touch over several "wait" lines.
			case "hold": Engine.Press(Arg(1, Screen.width / 2f), Arg(2, Screen.height / 2f)); Frames(Step); break;
			case "release": Engine.Release(); Frames(Step); break;
			// The default drag time of 0.3 seconds gives 18 moves.
			case "drag": Drag(Arg(1, 0), Arg(2, 0), Arg(3, 0), Arg(4, 0), Arg(5, 0.3f)); break;
			case "click": Click(string.Join(" ", words.Skip(1))); break;
			case "key": Engine.PressKey(words[1]); Frames(Step); break;
			case "pref":
				// A whole number is stored as an int; anything else is stored as a string, so
				// "pref name Big Bob" stores "Big Bob".
				if (int.TryParse(words[2], out int number)) PlayerPrefs.SetInt(words[1], number);
				else PlayerPrefs.SetString(words[1], string.Join(" ", words.Skip(2)));
				break;
			case "prefs": foreach (var pref in Engine.Prefs) output.WriteLine("pref " + pref.Key + " = " + pref.Value); break;
			// Quit returns before the screen is printed.
			case "quit": return false;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
		// Every other command, including an unknown one, is followed by a print of what is on
		// screen.
		PrintScreen();
		return !Engine.QuitRequested;
	}

	void Frames(float seconds)
	{
		// Seconds are rounded to whole frames with at least one, so 0.1 s gives 6 frames. The loop
		// stops early once the game has asked to quit.
		for (int i = Math.Max(1, (int)Math.Round(seconds / Step)); i > 0 && !Engine.QuitRequested; i--) Engine.Frame(Step);
	}

	void Tap(float x, float y)
	{
		// Press and release fall in separate frames, so the game sees the touch go down in one
		// frame and come up in the next.
		Engine.Press(x, y);
		Frames(Step);
		Engine.Release();
		Frames(Step);
	}

	void Drag(float x1, float y1, float x2, float y2, float seconds)
	{
		Engine.Press(x1, y1);
		Frames(Step);
		// Moves are spread linearly: from (0,0) to (100,0) over 0.05 s gives 3 steps at x = 33.3,
		// 66.7 and 100, each in its own frame.
		int steps = Math.Max(1, (int)Math.Round(seconds / Step));
		for (int i = 1; i <= steps; i++)
		{
			Engine.MoveTo(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
			Frames(Step);
		}
		Engine.Release();
		Frames(Step);
	}

	/// <summary>A GUI button drawn last frame, else a wired UI button, else an object the main camera shows.</summary>
	void Click(string name)
	{
		// Texture buttons record their text as "[texture name]", so a name matches either form.
		var item = Engine.Gui.FirstOrDefault(g => g.Kind == "button" && (g.Text == name || g.Text == "[" + name + "]"));
		if (item != null)
		{
			// GUI rects count y from the top and taps count from the bottom, so the centre is
			// flipped: y 100, height 50 gives 1280 − 125 = 1155.
			Tap(item.Rect.x + item.Rect.width / 2, Screen.height - (item.Rect.y + item.Rect.height / 2));
			return;
		}
		// The truth test skips keys whose objects have been destroyed.
		var button = Scenes.Clicks.Keys.FirstOrDefault(o => o && o.name == name && o.activeInHierarchy);
		if (button != null)
		{
			// A uGUI button fires on release: the press is seen by the game first.
			Engine.Press(button.transform.position.x, button.transform.position.y);
			Frames(Step);
			// The wired handler is called directly rather than found by hit-testing.
			Scenes.Clicks[button]();
			Engine.Release();
			Frames(Step);
			return;
		}
		// The last fallback is a scene object, whose world position the main camera turns into a
		// screen point.
		var target = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (target == null || Camera.main == null)
		{
			output.WriteLine("nothing to click: " + name);
			return;
		}
		Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
		Tap(point.x, point.y);
	}

	void PrintScreen()
	{
		// Only GUI items that overlap the screen are printed, with newlines written as \n so that
		// each item stays on one line.
		foreach (var g in Engine.Gui.Where(g => g.Rect.x < Screen.width && g.Rect.x + g.Rect.width > 0 && g.Rect.y < Screen.height && g.Rect.y + g.Rect.height > 0))
			output.WriteLine("gui " + g.Kind + " \"" + g.Text?.Replace("\n", "\\n") + "\" @" + (int)g.Rect.x + "," + (int)g.Rect.y);
		foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			// A wired button is printed with the text of its first child Text. Any other object is
			// printed only if it carries its own Text, and not when its parent is a wired button,
			// so a button label is not printed twice.
			bool wired = Scenes.Clicks.ContainsKey(o);
			var text = (Text)(wired ? o.GetComponentInChildren(typeof(Text)) : o.GetComponent(typeof(Text)));
			bool insideButton = o.transform.parent != null && Scenes.Clicks.ContainsKey(o.transform.parent.gameObject);
			if (wired || (text != null && !insideButton))
				output.WriteLine("ui " + o.name + " \"" + (text != null ? text.text : "") + "\"");
		}
	}
}
