/*
 * Plays levels from the intro card to the result window, checking the controller's direction, the
 * wheel torque and rpm, and the effects tied to rpm (body animations, engine sound, camera). It
 * also covers crash and reload, the 30 s clock, claps and points, and how level and world
 * completion branch. Level goes through START and the menu into a started level, and Finish adds a
 * 30.8 s ride. Prefs set at start pick the branch, for example other levels already completo or a
 * world already conquered.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RideTests
{
	// Through START and the menu into the level, start pressed within the intro card, the card over.
	static Game Level(string level, bool debug = false, params string[] prefs)
	{
		// debug is passed to Game; the world test needs it for the level-toggle keys.
		var game = new Game("START", debug, prefs).ToMenu();
		game.Run("click " + level, "wait 1", "click botaoStart", "wait 1.2");
		return game;
	}

	// Rides out the level's 30 s; the result window opens about 4 s later, time running at 0.1.
	static Game Finish(string level, bool debug, params string[] prefs)
	{
		var game = Level(level, debug, prefs);
		// 30.8 s is just past the 30 s clock, so the level has completed when this returns.
		game.Run(Game.Ride(30.8));
		return game;
	}

	static string Jogando => Game.Pref("jogando");

	static float Rpm => Game.Get<WheelCollider>("roda").rpm;

	static Transform Rider => Game.Find("Player").transform;

	// Level start
	[Fact]
	public void LevelStartShowsCardThenStartsOnTap()
	{
		var game = new Game().ToMenu();
		string card = game.Run("click M2L4", "wait 1");
		Assert.Contains("scene M2L4", card);
		// The card prints box "4" and then box "2" at the same position, and it is gone 1.2 s
		// later.
		Assert.Contains("gui box \"4\" @180,460\ngui box \"2\" @180,460", card);
		var controller = Game.Get<PlayerController>("Player");
		var tracks = Game.Get<SonsTrilha>("trilha");
		Assert.False(controller.enabled);
		Assert.True(tracks.somStartLevel.isPlaying);
		// Start is clicked after the card has ended.
		Assert.DoesNotContain("gui box \"4\"", game.Run("wait 1.2"));
		game.Run("click botaoStart", "wait 0.5");
		Assert.True(controller.enabled);
		Assert.Equal("start", Jogando);
		// After Start, jogando is start and the level music waits for the first tap, which sets
		// true, starts somDurante and somBatida and stops somStartLevel.
		Assert.False(tracks.somDurante.isPlaying || tracks.somBatida.isPlaying);
		game.Run("tap");
		Assert.Equal("true", Jogando);
		Assert.True(tracks.somDurante.isPlaying && tracks.somBatida.isPlaying);
		Assert.False(tracks.somStartLevel.isPlaying);
		Assert.True(Game.Find("Player").GetComponent<AudioSource>().isPlaying);
		game.Run("hold", "wait 1.5");
		var camera = Game.Find("Main Camera").transform.position;
		Assert.True(Rider.position.x < -1);
		// The camera tracks the rider's x and stays 10 units behind in z.
		Assert.Equal(Rider.position.x, camera.x, 3);
		Assert.Equal(Rider.position.z + 10, camera.z, 3);
	}

	// Riding, and control mode 1 against 0
	[Fact]
	public void RidingFollowsInputAndRpmDrivesRider()
	{
		var game = Level("M1L2");
		var controller = Game.Get<PlayerController>("Player");
		var wheel = Game.Get<WheelCollider>("roda");
		var body = Game.Get<Animation>("corpo");
		var moustache = Game.Get<Animation>("bigodao")["bigode"];
		var sound = Game.Find("Player").GetComponent<AudioSource>();
		var mesh = Game.Find("rodaMesh").transform;
		game.Run("hold", "wait 1");
		Assert.Equal(-1, controller.direcao);
		// Holding sets direction -1 with torque -20 + 2 × 2 × 0.03 = -19.88; releasing gives
		// +20.12.
		Assert.Equal(-20 + 2 * 2 * 0.03f, wheel.motorTorque, 4);
		Assert.True(Rpm < -20);
		Assert.True(Rider.position.x < -0.5);
		// The checks use the measured rpm: GiroGeral speed is rpm × -0.2, PendeCorpo time is rpm ×
		// 0.02 + 2, engine volume is |rpm| × 0.01 and pitch is 1 + |rpm| × 0.008. For rpm -50 that
		// is speed 10, time 1, volume 0.5 and pitch 1.4.
		Assert.Equal(Rpm * -0.2f, body["GiroGeral"].speed, 3);
		Assert.Equal(Rpm * 0.02f + 2, body["PendeCorpo"].time, 3);
		Assert.Equal(2, moustache.speed);
		Assert.Equal(Math.Abs(Rpm * 0.01f), sound.volume, 3);
		Assert.Equal(1 + Math.Abs(Rpm * 0.008f), sound.pitch, 3);
		var turned = mesh.rotation;
		game.Run("wait 0.1");
		Assert.NotEqual(turned.w, mesh.rotation.w);
		float x = Rider.position.x;
		game.Run("release", "wait 2.5");
		Assert.Equal(1, controller.direcao);
		Assert.Equal(20 + 2 * 2 * 0.03f, wheel.motorTorque, 4);
		Assert.True(Rpm > 0 && Rider.position.x > x);
		Assert.Equal(-2, moustache.speed);
		game.Run("hold");
		Assert.Equal(-1, controller.direcao);

		// In control mode 1, releasing no longer reverses; each tap flips the direction instead.
		game.Run("pref control 1", "release", "wait 0.5");
		Assert.Equal(-1, controller.direcao);
		game.Run("tap", "wait 0.5");
		Assert.Equal(1, controller.direcao);
		game.Run("tap", "wait 0.5");
		Assert.Equal(-1, controller.direcao);
		Assert.Equal("true", Jogando);
	}

	// Crash
	[Fact]
	public void CrashExplodesCountsTryAndReloadsWithoutCard()
	{
		var game = Level("M1L2");
		var body = Game.Get<Rigidbody>("Player");
		// Holding drives backward into the obstacle; the loop waits at most 5 s for gameOver.
		string crash = game.Run("hold");
		for (int i = 0; i < 100 && Jogando == "true"; i++) crash += game.Run("wait 0.05");
		Assert.Equal("gameOver", Jogando);
		// The "tocou" log line may only show up in the frame after gameOver, so one more frame is
		// appended before checking.
		Assert.Contains("log tocou", crash + game.Run("wait 0.05"));
		Assert.Equal("1", Game.Pref("M1L2k"));
		var explosion = Game.Find("explosao(Clone)");
		Assert.True(explosion && explosion.activeSelf);
		Assert.InRange(explosion.transform.position.x, -7, -6);
		Assert.True(Game.Get<AudioSource>("espatifo").isPlaying);
		// The rider loses gravity and drops to mass 0.001; both are read through reflection.
		Assert.False((bool)typeof(Rigidbody).GetProperty("useGravity").GetValue(body));
		Assert.Equal(0.001f, typeof(Rigidbody).GetProperty("mass").GetValue(body));
		Assert.False(Game.Find("diafragma").activeSelf);
		// diafragma appears 0.7 s after the crash and plays Abre at speed -1.5; by 1 s the level
		// reloads without its intro card and the try count stays at 1.
		game.Run("wait 0.7");
		Assert.True(Game.Find("diafragma").activeSelf);
		Assert.Equal(-1.5f, Game.Get<Animation>("diafragma")["Abre"].speed);
		string reload = game.Run("wait 0.3");
		Assert.Contains("scene M1L2", reload);
		Assert.DoesNotContain("gui box \"2\"", reload);
		Assert.Equal("1", Game.Pref("M1L2k"));
	}

	// Clock
	[Fact]
	public void ClockRunsThirtySecondsOfPlayThenCompletesLevel()
	{
		var game = Level("M1L2");
		var clock = Game.Get<Relogio>("ponteiro");
		var tick = Game.Get<AudioSource>("ponteiro");
		Assert.Equal(30f, clock.tempo);
		// 27.6 s of riding leaves 2-3 s on the clock with the tick playing; 3.2 s more completes
		// the level.
		game.Run(Game.Ride(27.6));
		Assert.InRange(clock.tempo, 2, 3);
		Assert.True(tick.isPlaying);
		Assert.Null(Game.Pref("M1L2"));
		game.Run(Game.Ride(3.2));
		Assert.Equal("completo", Game.Pref("M1L2"));
		Assert.Equal("levelComplete", Jogando);
		// Levels 1, 3, 4 and 5 are open, so completing level 2 does not conquer the world.
		Assert.Null(Game.Pref("MundoConquistado"));
		game.Run("hold", "wait 3");
		// Once the level is complete, holding no longer drives the wheel, so rpm settles near 0.
		Assert.InRange(Rpm, -1, 1);
	}

	// Claps and points
	[Fact]
	public void SlowRidingBringsClapsAndStandingPoints()
	{
		var game = Level("M1L2");
		var applause = Game.Get<AudioSource>("aplausos");
		var clap = Game.Get<Animation>("corpo")["BatePalma"];
		var score = Game.Get<Pontuacao2>("Player");
		// Standing still for 2.5 s earns no claps; 6.8 s of slow riding earns 3, raises
		// pontosTotais and shows the total at 504,180.
		game.Run("wait 2.5");
		Assert.Equal(0, score.claps);
		int points = int.Parse(Game.Pref("pontosTotais"));
		string output = game.Run(Game.Ride(6.8));
		Assert.Equal(3, score.claps);
		Assert.Equal("1", Game.Pref("EstadoBracos"));
		Assert.True(applause.isPlaying);
		Assert.True(clap.time >= clap.length);
		Assert.Contains("gui label \"[estatico]\"", output);
		Assert.Contains("gui label \"+1\"", output);
		Assert.True(int.Parse(Game.Pref("pontosTotais")) > points);
		Assert.Contains("gui label \"" + Game.Pref("pontosTotais") + "\" @504,180", output);
		game.Run("release", "wait 1.5");
		Assert.Equal("0", Game.Pref("EstadoBracos"));
		Assert.Equal(3, score.claps);
		// Over 90 rpm, then under 30: the speed bonus.
		var wheel = Game.Get<WheelCollider>("roda");
		// Drive backward, then release and wait until rpm reaches 91; holding then brakes below
		// 30, which earns the +3 speed bonus.
		game.Run("hold", "wait 3.5", "release");
		while (wheel.rpm < 91) game.Run("wait 0.1");
		output = game.Run("hold", "wait 1.5");
		Assert.Contains("gui label \"[speed]\"", output);
		Assert.Contains("gui label \"+3\"", output);
	}

	// Result
	[Fact]
	public void ResultWindowShowsTriesClapsPhotoAndContinues()
	{
		var game = Finish("M1L2", false);
		var final = Game.Get<Animation>("corpo")["Final1"];
		// Within 4.5 s of the finish the result window is open: arms state 2, Final1 at speed 10,
		// and a single try recorded as FIRST TRY.
		string window = game.Run("wait 4.5");
		Assert.Equal("2", Game.Pref("EstadoBracos"));
		Assert.Equal(10, final.speed);
		int claps = Game.Get<Pontuacao2>("Player").claps;
		Assert.True(claps > 0);
		Assert.Contains("gui button \"BRAVO!\"", window);
		Assert.Contains("gui label \" FIRST TRY!\"", window);
		Assert.Contains("gui label \"" + claps + " CLAPS\"", window);
		Assert.Equal(new[] { "1", claps.ToString() }, new[] { Game.Pref("M1L2k"), Game.Pref("M1L2c") });
		Assert.Contains("gui label \"saved to gallery\"", game.Run("click photoIcon", "wait 0.1"));
		Assert.Single(Directory.GetFiles(Path.Combine(game.DataDir, "Bamba"), "*.png"));
		// After 5 s the continue prompt replaces BRAVO!, and a tap loads the next level, M1L3.
		string prompt = game.Run("wait 5");
		Assert.Contains("gui button \"TAP TO\\nCONTINUE\"", prompt);
		Assert.DoesNotContain("BRAVO!", prompt);
		Assert.Contains("scene M1L3", game.Run("tap"));
	}

	// Rule: Relogio completes the world once; the result window then leads to LEVEL
	[Fact]
	public void WorldCompletesOnlyTheFirstTime()
	{
		// Every other level of world 1 is complete, so finishing M1L3 conquers world 1 and records
		// Mundo1Sit.
		string[] others = { "M1L1", "completo", "M1L2", "completo", "M1L4", "completo", "M1L5", "completo" };
		var game = Finish("M1L3", true, others);
		Assert.Equal("mundoComplete", Jogando);
		Assert.Equal(new[] { "1", "1" }, new[] { Game.Pref("MundoConquistado"), Game.Pref("Mundo1Sit") });
		// In debug, key 9 toggles level 4, here clearing M1L4 to "".
		game.Run("wait 4.5", "key 9");
		Assert.Equal("", Game.Pref("M1L4"));
		Assert.Contains("scene LEVEL", game.Run("click BRAVO!"));

		// With the world already conquered, the same finish stays at levelComplete and
		// MundoConquistado remains 1.
		Finish("M1L3", false, others.Concat(new[] { "MundoConquistado", "1", "Mundo1Sit", "1" }).ToArray());
		Assert.Equal("levelComplete", Jogando);
		Assert.Equal("1", Game.Pref("MundoConquistado"));
	}

	// Rule: LevelResultScreen goes to LEVEL after level 5 and when the next level is complete
	[Fact]
	public void ResultGoesToMenuAfterLastOrBeforeCompletedLevel()
	{
		// After level 5, BRAVO! leads to LEVEL.
		var game = Finish("M1L5", false);
		Assert.Contains("scene LEVEL", game.Run("wait 4.5", "click BRAVO!"));

		// When the next level, M1L3, is already complete, the tap after the window leads to LEVEL
		// instead of M1L3.
		game = Finish("M1L2", false, "M1L3", "completo");
		Assert.Contains("scene LEVEL", game.Run("wait 9.5", "tap"));
	}
}
