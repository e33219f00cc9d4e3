/*
 * Plays through level states from the menu, checking the jogando pref, Time.timeScale and the
 * Relogio clock across pause, tutorial, ad, invincibility, ending and difficulty. Prefs such as
 * tries (M1L2k) or an ad marker (M1L2a) are given at start to select a branch, and several tests
 * step single 1/60 s frames to time countdowns. Solid ray-casts from the main camera to tell
 * whether an obstacle or edge still blocks. Screenshot saves are counted as PNG files anywhere
 * under DataDir.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayStateTests
{
	/// <summary>
	/// About 1/60 s, so each Run with it steps one frame; the invincibility loop counts seconds as
	/// 1/60 per step.
	/// </summary>
	const string OneFrame = "wait 0.0167";

	/// <summary>
	/// Unlike the menu helper in the menu tests, this does not wait after ToMenu.
	/// </summary>
	static Game Menu(params string[] prefs) => new Game("START", false, prefs).ToMenu();

	static GameObject[] Named(string name) => Engine.Objects.Where(o => o.name == name).ToArray();

	// Whether a ray from the main camera at the object stops on its collider.
	static bool Solid(GameObject target)
	{
		var camera = Camera.main;
		return Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(target.transform.position)), out RaycastHit hit)
			&& hit.collider.gameObject == target;
	}

	static string[] Pngs(Game game) => Directory.GetFiles(game.DataDir, "*.png", SearchOption.AllDirectories);

	/// <summary>
	/// Rides for cycles × 0.4 s, so Ride(game, 5) covers 2 s.
	/// </summary>
	static void Ride(Game game, int cycles) => game.Run(Game.Ride(cycles * 0.4));

	// Pause
	[Fact]
	public void PauseStopsTimeResumesAndLeavesToMenu()
	{
		var game = Menu();
		game.Run("click M1L2", "wait 1", "click botaoStart", "tap", "wait 0.5");
		var clock = Game.Get<Relogio>("ponteiro");
		// Escape sets jogando to pause, which stops time and hides panelAd; over the following
		// second the clock does not move.
		string output = game.Run("key Escape", "wait 0.1");
		float tempo = clock.tempo;
		Assert.Equal("pause", Game.Pref("jogando"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("gui box \"E X I T\"", output);
		Assert.False(Game.Find("panelAd").activeSelf);
		game.Run("wait 1");
		Assert.Equal(tempo, clock.tempo);

		Assert.Contains("gui label \"saved to gallery\"", game.Run("click photoIcon", "wait 0.1"));
		Assert.Single(Pngs(game));

		// N O resumes play: timeScale returns to 1, panelAd shows again and the clock runs down
		// below the paused value.
		output = game.Run("click N O", "wait 0.5");
		Assert.Equal("true", Game.Pref("jogando"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Game.Find("panelAd").activeSelf);
		Assert.True(clock.tempo < tempo);
		Assert.DoesNotContain("E X I T", output);

		// Clicking bg also pauses; YES then loads LEVEL with jogando back at true and timeScale 1.
		game.Run("click bg", "wait 0.1");
		Assert.Equal("pause", Game.Pref("jogando"));
		Assert.Contains("scene LEVEL", game.Run("click Y E S"));
		Assert.Equal("true", Game.Pref("jogando"));
		game.Run("wait 0.1");
		Assert.Equal(1f, Time.timeScale);

		// A second Escape while paused leaves to LEVEL, just like YES.
		game.Run("wait 1", "click M1L2", "wait 1", "click botaoStart", "tap", "key Escape", "wait 0.1");
		Assert.Equal("pause", Game.Pref("jogando"));
		Assert.Contains("scene LEVEL", game.Run("key Escape"));
	}

	// Tutorial
	[Fact]
	public void TutorialStepsFreezeTimeAndArrowsFollowDirection()
	{
		var game = Menu();
		string output = game.Run("click M1L1", "wait 0.5");
		Assert.Contains("gui box \"HOW TO PLAY\"", output);
		Assert.Contains("gui box \"Hold to go\\nforward\"", output);
		var clock = Game.Get<Relogio>("ponteiro");
		var rider = Game.Get<PlayerController>("Player");
		// Torque starts at 5 and grows during play, as the later checks show.
		Assert.Equal(5f, rider.torque);

		// The start button's press is also the tutorial's first tap.
		output = game.Run("click botaoStart", "wait 1");
		Assert.Contains("gui box \"Release to go\\nbackward\"", output);
		Assert.Equal(0f, Time.timeScale);
		// While the second tutorial step is shown time is frozen, so the clock is still at its
		// full 30.
		Assert.Equal(30f, clock.tempo);

		output = game.Run("tap");
		Assert.Equal("true", Game.Pref("jogando"));
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("HOW TO PLAY", output);

		var frente = Game.Find("frente");
		var tras = Game.Find("tras");
		var directions = new HashSet<int>();
		const string message = "gui box \"Try to remain\\n upright until\\nthe time rans out\"";
		// Alternates hold and release every 0.2 s until time freezes for the third message, with a
		// limit of 60 steps (12 s); the arrows must match the direction at every step.
		for (int i = 0; i < 60 && Time.timeScale != 0; i++)
		{
			output = game.Run(i % 2 == 0 ? "hold" : "release", "wait 0.2");
			directions.Add(rider.direcao);
			Assert.Equal(rider.direcao == 1, frente.activeSelf);
			Assert.Equal(rider.direcao != 1, tras.activeSelf);
		}
		Assert.Equal(new[] { -1, 1 }, directions.Where(d => d != 0).OrderBy(d => d));
		Assert.Contains(message, output);
		// The message appears with about 15 s left on the clock, and while it is frozen the clock
		// does not move.
		Assert.InRange(clock.tempo, 14.6f, 14.8f);
		float tempo = clock.tempo;
		game.Run("release", "wait 1");
		Assert.Equal(tempo, clock.tempo);

		float torque = rider.torque;
		Assert.InRange(torque, 9f, 11f);
		game.Run("tap");
		output = game.Run("wait 2");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(message, output);
		// Over the 2 s wait after the tap the clock falls by about 4 and torque rises by about
		// 1.4.
		Assert.InRange(clock.tempo, tempo - 4.1f, tempo - 3.9f);
		Assert.InRange(rider.torque - torque, 1.3f, 1.5f);
	}

	// Ad and invincibility
	[Fact]
	public void AdAfterSixTriesGrantsInvincibility()
	{
		// Six tries, more than 5, make the level offer the ad button but not the power button.
		var game = Menu("M1L2k", "6");
		string output = game.Run("click M1L2", "wait 0.5");
		Assert.Contains("ui botaoAnuncio", output);
		Assert.DoesNotContain("ui botaoInvencivel", output);

		// Watching the ad reloads the level, records M1L2a as 2 and swaps the ad button for the
		// power button.
		output = game.Run("click botaoAnuncio");
		Assert.Contains("scene M1L2", output);
		Assert.Equal("2", Game.Pref("M1L2a"));
		Assert.Contains("ui botaoInvencivel", output);
		Assert.DoesNotContain("ui botaoAnuncio", output);

		game.Run("wait 0.5", "click botaoInvencivel", "click botaoStart", "hold");
		var rider = Game.Find("Player");
		var power = Game.Get<Invencible>("Player");
		var countdown = Game.Get<Text>("textInvencivel");
		var obstacle = Game.Find("obstaculo");
		var counts = new List<string>();
		var looks = new List<(float, string)>();
		bool through = false;
		// Steps single frames for as long as the power lasts, with a limit of 400 frames (about
		// 6.7 s).
		for (int frame = 0; power.invencible && frame < 400; frame++)
		{
			game.Run(OneFrame);
			counts.Add(countdown.text);
			looks.Add((power.invincibleTimer, rider.renderer.material.mainTexture.name));
			// On the first frame the rider is past x -7, where the obstacle stands, the obstacle
			// no longer blocks the ray, play goes on and no try is added.
			if (!through && rider.transform.position.x < -7)
			{
				through = true;
				Assert.False(Solid(obstacle));
				Assert.Equal("true", Game.Pref("jogando"));
				Assert.Equal("6", Game.Pref("M1L2k"));
			}
		}
		Assert.True(through);
		// The countdown shows 5 down to 0 and is then cleared.
		Assert.Equal(new[] { "5", "4", "3", "2", "1", "0", "" }, counts.Distinct());
		// While the timer is between 0 and 4 the rider wears textura; above 4 both rider and
		// textura show up.
		Assert.All(looks.Where(l => l.Item1 > 0 && l.Item1 < 4), l => Assert.Equal("textura", l.Item2));
		Assert.Equal(new[] { "rider", "textura" }, looks.Where(l => l.Item1 > 4).Select(l => l.Item2).Distinct().OrderBy(n => n));
	}

	// Ending
	[Fact]
	public void EndingRunsFinalSequenceThenCredits()
	{
		// The game is finished in a level other than M5L5.
		var game = Menu("M5L1", "completo", "M5L2", "completo", "M5L4", "completo", "M5L5", "completo", "MundoConquistado", "4");
		game.Run("click M5L3", "wait 1", "click botaoStart");
		Ride(game, 5);
		// Keeps riding, 0.4 s at a time for at most 90 steps (36 s), until jogando leaves true.
		for (int i = 0; i < 90 && Game.Pref("jogando") == "true"; i++) Ride(game, 1);
		Assert.Equal("mundoComplete", Game.Pref("jogando"));
		// Finishing world 5's last open level raises MundoConquistado from 4 to 5 and sets jogando
		// to mundoComplete.
		Assert.Equal("5", Game.Pref("MundoConquistado"));

		string output = game.Run("wait 4");
		Assert.True(Game.Get<FinalJogo>("final").enabled);
		Assert.Equal(Color.black, Game.Get<Renderer>("fundo").material.color);
		Assert.True(Game.Find("palco").activeSelf);
		Assert.True(Game.Find("estrelas").activeSelf);
		// The relogio object is gone in the final sequence; fechou counts a first completion.
		Assert.Null(Game.Find("relogio"));
		Assert.Contains("gui label \"Congratulations!\"", output);
		Assert.Equal("1", Game.Pref("fechou"));

		Assert.Contains("gui label \"saved\"", game.Run("click photoIcon", "wait 0.1"));
		Assert.Single(Pngs(game));

		// After 30 s the sequence loads LEVEL with starting at 2, which opens the credits showing
		// the completion count.
		output = game.Run("wait 30");
		Assert.Contains("scene LEVEL", output);
		Assert.Equal("2", Game.Pref("starting"));
		Assert.Contains("gui label \"Completed the game one time\"", game.Run("wait 1"));
	}

	// Difficulty and easy mode
	[Fact]
	public void DifficultySetsLevelSpeedAndEasyModeSlowsPlay()
	{
		// With easy at 1, play runs at timeScale 0.75, so a 2 s ride takes 2 × 0.75 = 1.5 off the
		// clock.
		var game = Menu("easy", "1");
		game.Run("click M1L2", "wait 1", "click botaoStart");
		Ride(game, 5);
		var clock = Game.Get<Relogio>("ponteiro");
		float tempo = clock.tempo;
		Ride(game, 5);
		Assert.Equal(0.75f, Time.timeScale);
		Assert.InRange(tempo - clock.tempo, 1.45f, 1.55f);

		Assert.Contains("scene LEVEL", game.Run("key Escape", "wait 0.1", "click Y E S"));
		// Dificuldade 2 raises timeScale to 1.2, so a 2 s ride takes 2 × 1.2 = 2.4 off the clock.
		game.Run("pref Dificuldade 2", "wait 1", "click M1L3", "wait 1", "click botaoStart");
		Assert.Equal(1.2f, Time.timeScale);
		Ride(game, 3);
		clock = Game.Get<Relogio>("ponteiro");
		tempo = clock.tempo;
		Ride(game, 5);
		Assert.Equal(1.2f, Time.timeScale);
		Assert.InRange(tempo - clock.tempo, 2.35f, 2.45f);

		game.Run("key Escape", "wait 0.1", "click N O");
		Assert.Equal("true", Game.Pref("jogando"));
		// After pausing and resuming, easy (still 1) sets the scale back to 0.75, not 1.2.
		Assert.Equal(0.75f, Time.timeScale);
	}

	// Rule: SituacaoJogando maps each play state to a timeScale, easy mode slowing the playing ones
	[Fact]
	public void PlayStatesMapToTimeScale()
	{
		var game = Menu();
		game.Run("click M1L2", "wait 1", "click botaoStart", "tap", "key Escape", "wait 0.1");
		Assert.True(Game.Get<SituacaoJogando>("Player").enabled);
		// Each step writes easy and jogando and then reads timeScale; in easy mode gameOver keeps
		// 0.75, while levelComplete and mundoComplete stay at 0.1 in both modes.
		var steps = new (int easy, string state, float scale)[]
		{
			(0, "true", 1), (0, "pause", 0), (0, "start", 1), (0, "levelComplete", 0.1f), (0, "gameOver", 0.1f),
			(0, "firstStart", 1), (0, "mundoComplete", 0.1f), (1, "true", 0.75f), (1, "pause", 0),
			(1, "firstStart", 0.75f), (1, "levelComplete", 0.1f), (1, "start", 0.75f), (1, "gameOver", 0.75f),
		};
		foreach (var (easy, state, scale) in steps)
		{
			game.Run("pref easy " + easy, "pref jogando " + state, "wait 0.1");
			Assert.True(scale == Time.timeScale, easy + " " + state + ": " + Time.timeScale);
		}
	}

	// Rule: AdControl offers the ad after more than 5 tries, the power once the ad is watched, else only start
	[Fact]
	public void AdModeFollowsTriesAndWatchedAd()
	{
		// M1L2 has 6 tries, giving mode 1; M1L3 has 6 tries and a watched ad (M1L3a 2), giving
		// mode 2; M1L4 has only 5 tries, giving mode 0.
		var game = Menu("M1L2k", "6", "M1L3k", "6", "M1L3a", "2", "M1L4k", "5");
		var ad = Game.Get<AdControl>("AdControl");
		foreach (var (level, mode, shown) in new[] { ("M1L2", 1, "botaoAnuncio"), ("M1L3", 2, "botaoInvencivel"), ("M1L4", 0, null) })
		{
			string output = game.Run("click " + level, "wait 0.5");
			Assert.Equal(mode, ad.admode);
			Assert.Contains("ui botaoStart", output);
			foreach (var button in new[] { "botaoAnuncio", "botaoInvencivel" })
				Assert.Equal(button == shown, output.Contains("ui " + button));
			// Two Escapes return to LEVEL, and no botao ui line may follow the scene switch.
			output = game.Run("key Escape", "wait 0.1", "key Escape", "wait 1");
			Assert.Contains("scene LEVEL", output);
			Assert.DoesNotContain("ui botao", output.Substring(output.IndexOf("scene LEVEL")));
		}
	}

	// Rule: Invencible's power ends after 5 s with the obstacles solid again and the button cleared; the edges stay solid
	[Fact]
	public void InvincibilityEndsAfterFiveSecondsEdgesStaySolid()
	{
		// M1L2a 2 offers the power straight away, without the ad.
		var game = Menu("M1L2a", "2");
		game.Run("click M1L2", "wait 0.5", "click botaoInvencivel");
		var power = Game.Get<Invencible>("Player");
		var obstacles = Engine.Objects.Where(o => o.tag == "inimigo").ToArray();
		var edges = Named("borda");
		Assert.Equal(2, obstacles.Length);
		Assert.Equal(2, edges.Length);
		float seconds = 0;
		// Solidity is checked before each frame: the two edges must block, and the two inimigo
		// obstacles must not while the power lasts.
		for (int frame = 0; power.invencible && frame < 400; frame++)
		{
			Assert.All(edges, e => Assert.True(Solid(e)));
			Assert.All(obstacles, o => Assert.False(Solid(o)));
			game.Run(OneFrame);
			seconds += 1f / 60;
		}
		// The power lasted about 5 s, counted as 1/60 s per stepped frame.
		Assert.InRange(seconds, 4.9f, 5.1f);
		Assert.All(edges, e => Assert.True(Solid(e)));
		Assert.All(obstacles, o => Assert.True(Solid(o)));
		var button = Game.Find("botaoInvencivel");
		Assert.Equal("", Game.Get<Text>("textInvencivel").text);
		Assert.False(button.GetComponent<Image>().enabled);
		Assert.Equal("rider", Game.Find("Player").renderer.material.mainTexture.name);
		Assert.True(Game.Find("orelha").activeSelf && Game.Find("cabelo").activeSelf);
		Assert.Contains("ui botaoInvencivel \"\"", game.Run("wait 1"));
	}
}
