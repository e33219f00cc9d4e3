/*
 * Checks the side tools around play: the screenshot upload to the local env.cgi server, the décor
 * objects that start moving under three rules, and the photo buttons and debug keys. Décor motion
 * is detected by comparing snapshot strings of each object before and after a step, and Moves can
 * be nested to check two groups over the same step. The upload test first runs without the server,
 * then starts the envcgi program and reads its console lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	static readonly string[] Always = { "engrenagem", "carrinho", "pendulo" };
	static readonly string[] OnFire = { "cortina", "piao", "plataforma", "tecla", "cachoeira" };
	static readonly string[] OnPlay = { "nuvem", "catavento", "holofote", "peixe", "passaro", "rodaDecor", "nuvem2", "moinho",
		"ventilador", "bandeira", "obstaculoMovel", "rodaGigante", "cuba", "pivo", "sino" };

	/// <summary>
	/// Snapshot of position, rotation, the default clip's time and speed, and whether its audio is
	/// playing; any change in these counts as motion.
	/// </summary>
	static string State(string name)
	{
		var o = Game.Find(name);
		Vector3 p = o.transform.position, r = o.transform.eulerAngles;
		var clip = o.animation ? o.animation[o.animation.clip.name] : null;
		return $"{p.x} {p.y} {p.z} {r.x} {r.y} {r.z} {clip?.time} {clip?.speed} {o.audio?.isPlaying}";
	}

	/// <summary>
	/// Each name must differ from its snapshot exactly when moving is true; the message says
	/// "still" or "moved" for the name that broke this.
	/// </summary>
	static void Moves(string[] names, bool moving, Action step)
	{
		var before = names.Select(State).ToArray();
		step();
		for (int i = 0; i < names.Length; i++)
			Assert.True(moving != (before[i] == State(names[i])), names[i] + (moving ? " still" : " moved"));
	}

	static string Upload(Game game, string level)
	{
		string log = game.Run("click " + level);
		// Output before the level's scene switch is dropped, then waits up to 20 s of real time
		// for a log line.
		log = log.Substring(log.IndexOf("scene " + level));
		for (var clock = Stopwatch.StartNew(); !log.Contains("\nlog ") && clock.Elapsed.TotalSeconds < 20;) log += game.Run("wait 0.1");
		return log;
	}

	/// <summary>
	/// The first four bytes must be the PNG signature.
	/// </summary>
	static void Png(Game game, string file) =>
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(game.DataDir, file)).Take(4));

	// Each level's screenshot is posted to env.cgi; the error shows without the server, the success line with it.
	[Fact]
	public void ScreenshotUpload()
	{
		var game = new Game(debug: true).ToMenu();
		string log = Upload(game, "M1L2");
		Assert.Contains("log Connection refused", log);
		Assert.DoesNotContain("Finished Uploading Screenshot", log);
		// The server is started only after the first upload, so that upload's connection is
		// refused; the kill in finally stops it even when a check fails.
		using var server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "envcgi.dll")) { RedirectStandardOutput = true });
		try
		{
			Assert.StartsWith("envcgi listening", server.StandardOutput.ReadLine());
			game.Run("key Escape", "wait 0.1", "key Escape", "wait 1");
			Assert.Contains("log Finished Uploading Screenshot", Upload(game, "M1L3"));
			// The server's console line shows that the upload was a POST to env.cgi with query
			// "post".
			Assert.StartsWith("POST http://localhost/cgi-bin/env.cgi?post ", server.StandardOutput.ReadLine());
		}
		finally { server.Kill(); }
	}

	// Décor moves always, from the first Fire1, or once playing; RotationWave holds still in pause.
	[Fact]
	public void DecorMovesByItsRule()
	{
		var game = new Game().ToMenu();
		game.Run("click M1L2", "wait 0.5");
		// Before Start, only Always moves; OnFire and OnPlay hold still.
		Moves(Always, true, () => Moves(OnFire.Concat(OnPlay).ToArray(), false, () => game.Run("wait 0.4")));
		// The cannon shoots 1 s after the first press, then every 3 s; each shot plays once.
		var tiro = Game.Get<Animation>("canhao")["tiro"];
		Moves(OnFire, true, () => Moves(OnPlay, false, () =>
		{
			game.Run("click botaoStart", "wait 1.5");
			Assert.InRange(tiro.time, 0.3f, 0.7f);
			game.Run("wait 1");
		}));
		// The shot has ended by then, so its clip time is back at 0.
		Assert.Equal(0f, tiro.time);
		Assert.Equal("start", Game.Pref("jogando"));
		Assert.Equal(1, Game.Get<Animation>("pendulo")["pendulo"].speed);
		Assert.NotNull(Game.Get<Animation>("corpo")["Final"]);
		// Once tapped into play, OnPlay moves too, and the cannon fires again about 3 s later.
		Moves(OnPlay, true, () =>
		{
			game.Run("tap", "hold", "wait 0.9", "release", "wait 1.1");
			Assert.InRange(tiro.time, 0.3f, 0.7f);
			game.Run("wait 1.5");
		});
		Assert.True(Game.Get<Animation>("pendulo")["pendulo"].speed > 1);
		Vector3 rider = Game.Find("Player").transform.position, body = Game.Find("corpo").transform.position;
		Assert.True(rider.x > 2);
		Assert.Equal((rider.x, rider.y, rider.z), (body.x, body.y, body.z));
		game.Run("key Escape", "wait 0.1");
		Assert.Equal("pause", Game.Pref("jogando"));
		// In pause, bandeira holds still.
		Moves(new[] { "bandeira" }, false, () => game.Run("wait 0.5"));
	}

	// Photo buttons and E save PNGs, 6-9 and 0 toggle levels 1-5, the tap count, DebugReport, TocaObjeto.
	[Fact]
	public void PhotosAndDeveloperTools()
	{
		var game = new Game(debug: true).ToMenu();
		game.Run("click M1L2");
		string screen = game.Run("wait 0.5");
		Assert.Contains("ui texto \"start\"", screen);
		Assert.Contains("ui texto2 \"0\"", screen);
		Assert.Contains("ui texto3 \"controlador off\"", screen);
		// A tap at 360,352 saves to Bamba; a press at 360,184 saves to BambaCapture, and E saves
		// to ScreenshotApp.
		Assert.Contains("gui label \"saved to gallery\"", game.Run("tap 360 352", "wait 0.1"));
		Png(game, "Bamba/Bamba-1.png");
		// Unity runs OnGUI again in the click's frame (its repaint pass); the click still saves.
		game.Run("hold 360 184");
		Game.Get<PhotoWindow>("photoWindow").OnGUI();
		game.Run("release", "wait 0.1");
		Png(game, "BambaCapture/Bamba-1.png");
		Assert.Contains("gui label \"2\" @0,0", game.Run("key E", "wait 0.1"));
		Png(game, "ScreenshotApp/MyScreenshot-1.png");
		// Keys 6, 7, 8, 9 and 0 mark levels 1 to 5 complete; pressing 6 again clears level 1.
		foreach (char key in "67890") game.Run("key " + key);
		for (int level = 1; level <= 5; level++) Assert.Equal("completo", Game.Pref("M1L" + level));
		game.Run("key 6");
		Assert.Equal("", Game.Pref("M1L1"));
		// Clicking balao logs the ray hit and hides it.
		Assert.Contains("log The ray hit the thingy!", game.Run("click balao"));
		Assert.False(Game.Find("balao").activeSelf);
		Assert.Contains("ui texto3 \"controlador on\"", game.Run("click botaoStart"));
		// texto shows jogando and texto2 shows the direction: -1 while held and 1 after release.
		screen = game.Run("wait 2", "tap", "hold", "wait 0.1");
		Assert.Contains("ui texto \"true\"", screen);
		Assert.Contains("ui texto2 \"-1\"", screen);
		Assert.Contains("ui texto2 \"1\"", game.Run("release", "wait 0.1"));
	}
}
