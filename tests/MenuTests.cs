/*
 * Drives the title, credits, settings, ranking and level-select screens through Game, feeding
 * input and wait commands to Run and checking the returned output lines ("scene", "gui label",
 * "gui button") together with the prefs that each screen writes. Each test starts from START with
 * prefs passed as alternating key and value strings, so a screen can be opened with records
 * already in place. The ranking tests read the totals row by screen position, and the reset test
 * compares the complete pref key set that START writes back after everything has been deleted.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Starts from START with the given key/value prefs, moves to the menu with ToMenu, then waits
	/// 1 s more before returning the game.
	/// </summary>
	static Game Menu(params string[] prefs)
	{
		var game = new Game("START", false, prefs).ToMenu();
		game.Run("wait 1");
		return game;
	}

	/// <summary>
	/// An upward drag from y 1250 to 300 opens the ranking; the ranking test checks that this sets
	/// starting to 4 and moves cameraRank's rect y to 0.25.
	/// </summary>
	static string OpenRanking(Game game) => game.Run("drag 360 1250 360 300", "wait 1");

	/// <summary>
	/// Returns the last label printed at column x on row 73, so a value redrawn in a later frame
	/// wins over earlier ones; it is null when no such label was printed. Column 306 holds tries
	/// and 486 holds claps, matching the headers the ranking test checks.
	/// </summary>
	static string Total(string output, int x) => Regex.Matches(output, "gui label \"([^\"]*)\" @" + x + ",73").LastOrDefault()?.Groups[1].Value;

	/// <summary>
	/// Writes the world-1 totals straight into the prefs, lets 0.1 s run so the ranking redraws,
	/// and returns the tries and claps cells.
	/// </summary>
	static (string, string) Totals(Game game, string tries, string claps)
	{
		game.Run("pref mundo1k " + tries, "pref mundo1c " + claps);
		string output = game.Run("wait 0.1");
		return (Total(output, 306), Total(output, 486));
	}

	/// <summary>
	/// Reads the prefs in the order the keys are given, so an expected array lines up key by key.
	/// </summary>
	static string[] Prefs(params string[] keys) => keys.Select(Game.Pref).ToArray();

	/// <summary>
	/// Rounds x to three places so that positions such as -0.74 compare exactly.
	/// </summary>
	static double Round(Transform t) => System.Math.Round(t.position.x, 3);

	/// <summary>
	/// Only sources 1 and 2 of trilha are checked for music playback and volume.
	/// </summary>
	static AudioSource[] Tracks() => Game.Find("trilha").transform.GetComponents<AudioSource>();

	static bool Selector => Game.Get<BotaoSeletor>("painelBotoes").enabled;

	// Boot
	[Fact]
	public void BootWritesDefaultsLoadsMenuAndKeepsTrack()
	{
		var game = new Game();
		var trilha = Game.Find("trilha");
		Assert.Contains("scene LEVEL", game.Run("wait 1"));
		// A fresh boot writes these five defaults and then loads LEVEL, keeping the same trilha
		// object, with source 1 playing and source 2 silent.
		Assert.Equal(new[] { "0", "true", "1", "0", "0" }, Prefs("starting", "jogando", "trilha", "control", "easy"));
		Assert.Same(trilha, Game.Find("trilha"));
		var sources = Tracks();
		Assert.True(trilha && sources[1].isPlaying);
		Assert.False(sources[2].isPlaying);

		// When trilha, control and easy are already saved, boot keeps them: control 1 and easy 1
		// stay, and they are not reset to 0.
		new Game("START", false, "trilha", "0", "control", "1", "easy", "1").Run("wait 1");
		Assert.Equal(new[] { "0", "1", "1" }, Prefs("trilha", "control", "easy"));
	}

	// Title
	[Fact]
	public void TitleTapPlaysClipThenOpensMenu()
	{
		var game = new Game();
		game.Run("wait 1");
		var clip = Game.Get<Animation>("start")["Start"];
		Assert.Equal(0f, clip.time);
		string output = game.Run("tap", "wait 1");
		// After the tap the Start clip has run for about 1 s, but starting is still 0 and the
		// selector stays off; both change only within the following 1.5 s.
		Assert.True(clip.time > 0.9f);
		Assert.Equal("0", Game.Pref("starting"));
		Assert.False(Selector);
		output += game.Run("wait 1.5");
		Assert.Equal("1", Game.Pref("starting"));
		Assert.True(Selector);
		Assert.Contains("gui button \"[botaoInfo]\"", output);
		Assert.Contains("gui button \"[botaoConfig]\"", output);
		Assert.DoesNotContain("scene M", output);
	}

	// Credits
	[Fact]
	public void CreditsShowFinishCountAndReturn()
	{
		var game = Menu("fechou", "1");
		game.Run("click botaoInfo");
		Assert.Equal("2", Game.Pref("starting"));
		Assert.True(Game.Find("painelVerso").activeSelf);
		Assert.Equal("creditos", Game.Get<Renderer>("painelVersoIlus").material.mainTexture.name);
		Assert.False(Selector);
		Assert.Contains("gui label \"Completed the game one time\"", game.Run("wait 3"));
		// Changing fechou while the credits are open updates the label within 0.1 s, so the label
		// is built from the pref each frame; 1 is written out as "one time" and 3 as "3 times".
		Assert.Contains("gui label \"Completed the game 3 times\"", game.Run("pref fechou 3", "wait 0.1"));
		string output = game.Run("click botaoVolta", "wait 3");
		Assert.Equal("1", Game.Pref("starting"));
		Assert.True(Selector);
		Assert.Contains("gui button \"[botaoInfo]\"", output);
	}

	// Settings
	[Fact]
	public void SettingsTogglesWriteMusicAndControlThenBack()
	{
		var game = Menu();
		game.Run("click botaoConfig", "wait 3");
		Assert.Equal("3", Game.Pref("starting"));
		Assert.True(Game.Find("painelConfig").activeSelf);
		Assert.False(Selector);
		game.Run("click botaoMusica", "click botaoControl");
		Assert.Equal(new[] { "0", "1" }, Prefs("trilha", "control"));
		var sources = Tracks();
		// With music switched off, both checked track sources sit at volume 0.
		Assert.Equal((0f, 0f), (sources[1].volume, sources[2].volume));
		string output = game.Run("click botaoVolta", "wait 3");
		Assert.Equal("1", Game.Pref("starting"));
		Assert.False(Game.Find("painelConfig").activeSelf);
		Assert.Contains("gui button \"[botaoConfig]\"", output);
	}

	// Ranking
	[Fact]
	public void RankingSlidesOpensShowsTableExportsAndCloses()
	{
		// Level 2 of world 1 has 4 tries and 1 clap, and level 1 has no record. Before the tap
		// cameraRank sits at y 1.25, on the menu at 1 and when opened at 0.25.
		var game = new Game("START", false, "Mundo", "1", "M1L2k", "4", "M1L2c", "1");
		game.Run("wait 1");
		var camera = Game.Get<Camera>("cameraRank");
		Assert.Equal(1.25f, camera.rect.y);
		game.Run("tap", "wait 4");
		Assert.Equal(1f, camera.rect.y);
		string output = OpenRanking(game);
		Assert.Equal("4", Game.Pref("starting"));
		Assert.Equal(0.25f, camera.rect.y);
		// Headers sit on row 160 and level n sits on row 160 + 96n: level 1 on 256 shows "-" for
		// no record, level 2 on 352 shows 4 and 1, and the totals on row 73 equal level 2's
		// values.
		foreach (var label in new[] { "\"TRIES\" @306,160", "\"CLAPS\" @486,160", "\"-\" @306,256", "\"-\" @486,256", "\"4\" @306,352", "\"1\" @486,352", "\"4\" @306,73", "\"1\" @486,73" })
			Assert.Contains("gui label " + label, output);
		Assert.Contains("gui label \"saved to gallery\"", game.Run("click export", "wait 0.1"));
		// Export writes exactly one file under DataDir/Bamba, and its first four bytes are the PNG
		// signature.
		var png = Assert.Single(Directory.GetFiles(Path.Combine(game.DataDir, "Bamba"), "*.png"));
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
		Assert.Contains("gui button \"export\"", game.Run("wait 3"));
		// Dragging down from 400 to 1250 closes the ranking, returning starting to 1 and the
		// camera to y 1.
		game.Run("drag 360 400 360 1250", "wait 1");
		Assert.Equal("1", Game.Pref("starting"));
		Assert.Equal(1f, camera.rect.y);
	}

	// Level select
	[Fact]
	public void LevelButtonLoadsLevelAndMarkerShowsUntilFirstTry()
	{
		var game = Menu();
		// The starthere marker shows on a fresh menu, and once any try is recorded (M1L1k 1) it is
		// hidden.
		Assert.True(Game.Find("starthere").activeSelf);
		Assert.Contains("scene M2L3", game.Run("click M2L3"));

		Menu("M1L1k", "1");
		Assert.False(Game.Find("starthere").activeSelf);
	}

	// Ranking rule: world totals sum the level keys; numbers under 1000, "+999" from 1000 up, per column
	[Fact]
	public void RankingTotalsShowNumbersBelowThousandElsePlus999()
	{
		// The world total is the sum of the level keys: tries 400 + 600 = 1000 shows "+999", and
		// claps 60 + 41 = 101 shows as is.
		var game = Menu("Mundo", "1", "M1L1k", "400", "M1L5k", "600", "M1L1c", "60", "M1L3c", "41");
		string output = OpenRanking(game);
		Assert.Equal(new[] { "1000", "101" }, Prefs("mundo1k", "mundo1c"));
		Assert.Equal(("+999", "101"), (Total(output, 306), Total(output, 486)));
		// Each column is capped on its own: 99 and 1000 give "99" and "+999", while 999 is still
		// shown in full.
		Assert.Equal(("99", "+999"), Totals(game, "99", "1000"));
		Assert.Equal(("+999", "+999"), Totals(game, "1001", "1000"));
		Assert.Equal(("101", "999"), Totals(game, "101", "999"));
		Assert.Equal(("7", "100"), Totals(game, "7", "100"));
	}

	// Ranking rule: clean asks first; NO keeps the records, YES zeroes only world "Mundo"'s k and c
	[Fact]
	public void RankingCleanZeroesOnlyShownWorldAfterYes()
	{
		// World 1 holds M1L1k 3, M1L4k 1 and M1L4c 2, giving mundo1k 4 and mundo1c 2; world 2
		// holds M2L1k 5 and M2L1c 4; M1L1 is marked completo.
		var game = Menu("Mundo", "1", "M1L1k", "3", "M1L4k", "1", "M1L4c", "2", "M2L1k", "5", "M2L1c", "4", "M1L1", "completo");
		OpenRanking(game);
		Assert.Contains("gui button \"YES\"", game.Run("click clean"));
		Assert.Contains("gui button \"export\"", game.Run("click NO"));
		// After NO, the level keys and the world total are unchanged.
		Assert.Equal(new[] { "3", "2", "4" }, Prefs("M1L1k", "M1L4c", "mundo1k"));
		string output = game.Run("key C", "wait 0.1", "click YES");
		// YES zeroes world 1's level keys and totals, while M1L1's completo flag and all of world
		// 2 are left as they were; the table then shows 0 totals and "-" on level 1's row.
		Assert.Equal(new[] { "0", "0", "0", "0", "0" }, Prefs("M1L1k", "M1L4k", "M1L4c", "mundo1k", "mundo1c"));
		Assert.Equal(new[] { "completo", "5", "4", "5", "4" }, Prefs("M1L1", "M2L1k", "M2L1c", "mundo2k", "mundo2c"));
		Assert.Equal(("0", "0"), (Total(output, 306), Total(output, 486)));
		Assert.Contains("gui label \"-\" @306,256", output);
	}

	// Config rule: toggles start from the saved state (off = +0.26 in x) and each click shifts 0.26 and writes
	[Fact]
	public void ConfigTogglesFollowSavedStateAndShift()
	{
		// Toggles rest at either -1.0 or -1.0 + 0.26 = -0.74. Saved trilha 0 puts music at -0.74,
		// control 1 puts control at -1.0, and botaoReset rests at -0.74.
		var game = Menu("trilha", "0", "control", "1");
		game.Run("click botaoConfig", "wait 0.1");
		Transform music = Game.Find("botaoMusica").transform, control = Game.Find("botaoControl").transform;
		var sources = Tracks();
		Assert.Equal((-0.74, -1.0, -0.74), (Round(music), Round(control), Round(Game.Find("botaoReset").transform)));
		Assert.Equal((0f, 0f), (sources[1].volume, sources[2].volume));
		// Each click flips its pref (trilha 0→1, control 1→0), restores both track volumes to 1
		// and moves each toggle 0.26 to the other side.
		game.Run("click botaoMusica", "click botaoControl");
		Assert.Equal(new[] { "1", "0" }, Prefs("trilha", "control"));
		Assert.Equal((1f, 1f), (sources[1].volume, sources[2].volume));
		Assert.Equal((-1.0, -0.74), (Round(music), Round(control)));
	}

	// Config rule: reset asks first; N O closes and restores the toggle, Y E S deletes every pref and reloads START
	[Fact]
	public void ConfigResetDialogNoKeepsYesDeletesAll()
	{
		var game = Menu("M1L1k", "4", "trilha", "0");
		game.Run("click botaoConfig", "wait 0.1");
		var reset = Game.Find("botaoReset").transform;
		// Opening the reset dialog moves botaoReset to -1.0; N O closes it, returns the button to
		// -0.74 and leaves every pref as it was.
		Assert.Contains("gui box \"ALL ADVANCE\\nWILL BE LOST\"", game.Run("click botaoReset"));
		Assert.Equal(-1.0, Round(reset));
		Assert.DoesNotContain("ALL ADVANCE", game.Run("click N O"));
		Assert.Equal(-0.74, Round(reset));
		Assert.Equal(new[] { "3", "4", "0" }, Prefs("starting", "M1L1k", "trilha"));
		var trilha = Game.Find("trilha");

		string output = game.Run("click botaoReset", "click Y E S", "wait 0.5");
		Assert.Contains("scene START", output);
		// After YES only the five boot defaults plus mundo1k/c to mundo5k/c for worlds 1-5 remain,
		// so M1L1k is gone. starting is back to 0 and trilha to 1.
		var keys = new[] { "starting", "jogando", "trilha", "control", "easy" }.Concat(Enumerable.Range(1, 5).SelectMany(m => new[] { "mundo" + m + "k", "mundo" + m + "c" }));
		Assert.Equal(keys.OrderBy(k => k), Engine.Prefs.Select(p => p.Key).OrderBy(k => k));
		Assert.Equal(new[] { "0", "1" }, Prefs("starting", "trilha"));
		// The old trilha compares as false because it has been destroyed; exactly one new trilha
		// exists.
		Assert.False(trilha);
		Assert.Single(Engine.Objects, o => o.name == "trilha");
	}
}
