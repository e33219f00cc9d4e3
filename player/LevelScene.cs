// The level scenes M1L1..M5L5, one builder for all: the rider with his parts, the main camera with its
// screens, the clock, the track (obstacles tagged inimigo, edges tagged borda), the fan and one of each
// décor mover; M1L1 adds the tutorial, every level the ending, --debug the developer tools.
//
// Layout: a side view. The rider stands at the origin facing +X; his wheel rolls him along X (holding
// gives direcao -1 and rolls him toward -X). The main camera looks along -Z from z = +10 (so -X is the
// screen's right: holding rides right), orthographic, 10 m tall and 5.6 m wide. The track lies on
// y = 0, z = 0: a fixed obstacle at x = -7 and an edge at x = -10; an edge at x = +16 (room to pass
// 90 rpm and slow down again), and an obstacle that starts at x = +20 and comes at the rider at 0.3 m/s
// (x = +11 when a 30 s clock ends). Décor stands behind the track (z < 0) without colliders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static GameObject Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
	{
		go.transform.localScale = new Vector3(sx, sy, sz);
		go.AddComponent<Collider>().isTrigger = trigger;
		return go;
	}

	static Renderer Rend(GameObject go, string texture)
	{
		var r = go.AddComponent<Renderer>();
		r.material.mainTexture = Tex(texture);
		return r;
	}

	static AudioSource[] Sources(GameObject go, int count)
	{
		var list = new AudioSource[count];
		for (int i = 0; i < count; i++) list[i] = go.AddComponent<AudioSource>();
		return list;
	}

	static void Turn(GameObject go, float x, float y, float z) => go.transform.rotation = Quaternion.Euler(x, y, z);

	static void BuildLevel(string name)
	{
		int world = name[1] - '0', level = name[3] - '0';

		// The main camera comes first: pause.OnEnable writes jogando=true, then the controller's
		// OnEnable writes "start" over it.
		var camera = Obj("Main Camera", null, 0, 1, 10, "MainCamera");
		Turn(camera, 0, 180, 0);
		camera.AddComponent<Camera>();
		var follow = camera.AddComponent<SmoothFollow>();
		follow.distance = 10;
		follow.height = 1;
		follow.heightDamping = 2;
		// The view keeps its side-on yaw: damping it toward the rider's yaw would swing the camera
		// behind him, where an orthographic view shows no motion.
		follow.rotationDamping = 0;
		follow.enabled = false; // RealStart turns it on
		var pausa = camera.AddComponent<pause>();
		pausa.exit = new GUISkin();
		pausa.quadrado = Tex("quadrado");
		pausa.bg = Tex("bg");
		var menu = camera.AddComponent<PauseMenu>();
		menu.enabled = false;
		menu.exit = new GUISkin();
		menu.finish = new GUISkin();
		menu.quadrado = Tex("quadrado");
		menu.photoIcon = Tex("photoIcon");
		pausa.janelaPause = menu;
		var result = camera.AddComponent<LevelResultScreen>();
		result.enabled = false;
		result.finish = new GUISkin();
		result.pause = new GUISkin();
		result.quadrado = Tex("quadrado");
		result.photoIcon = Tex("photoIcon");
		var aperture = camera.AddComponent<ApertureAnimator>();
		aperture.velocidade = 1;
		// 0 pause sound, 1 pause menu's shutter, 2-7 spare, 8 result screen's shutter.
		var cameraSounds = Sources(camera, 9);
		pausa.somPause = menu.somPause = cameraSounds[0];
		menu.somFoto = cameraSounds[1];
		result.somFoto = cameraSounds[8];

		// The iris in front of the camera opens in 1 s and closes after a crash.
		var diafragma = Obj("diafragma", null, 0, 1, 9);
		aperture.animacao = Anim(diafragma, "Abre", 1f).clip;
		aperture.diafragma = menu.diafragma = result.diafragma = diafragma;
		var faixa = Obj("faixaFrente", null, 0, -3, 8);
		Rend(faixa, "faixaFrente");
		result.faixaFrente = faixa;
		var fundo = Obj("fundo", null, 0, 0, -10);
		Rend(fundo, "fundo");

		// The clock: its own camera (top right of the screen) looking at the dial far off the track.
		var relogio = Obj("relogio", null, 100, 100, -10);
		relogio.AddComponent<Camera>().rect = new Rect(0.7f, 0.8f, 0.25f, 0.2f);
		var ponteiro = Obj("ponteiro", relogio, 100, 100, 0);
		var clock = ponteiro.AddComponent<Relogio>();
		ponteiro.AddComponent<AudioSource>(); // the tick between 3 and 2 s left
		clock.tempo = 30;
		clock.quadrado = Tex("quadrado");
		clock.gradiente = Obj("gradiente", relogio, 100, 100, 0.5f);
		Rend(clock.gradiente, "gradiente");

		Obj("Dificuldade").AddComponent<Dificuldade>();

		// The track. Invencible turns off the colliders of the inimigos, not of the objects named borda.
		var obstaculo = Box(Obj("obstaculo", null, -7, 0, 0, "inimigo"), 1, 1.5f, 1);
		var obstaculoMovel = Box(Obj("obstaculoMovel", null, 20, 0, 0, "inimigo"), 1, 1.5f, 1);
		obstaculoMovel.AddComponent<deslocaX>().velocidade = -0.3f;
		var bordaTras = Box(Obj("borda", null, -10, 0, 0, "borda"), 1, 10, 4);
		var bordaFrente = Box(Obj("borda", null, 16, 0, 0, "borda"), 1, 10, 4);

		// The fan's spin pushes the wheel by 3% of it: 2 to 10 degrees/s by level, one way in odd
		// worlds and the other in even ones (0.06 to 0.3 of torque, a drift under 3 m in 30 s).
		var ventilador = Obj("ventilador", null, -1.8f, 3, -2);
		ventilador.AddComponent<giradorUniversal>().veloX = (world % 2 == 1 ? 2 : -2) * level;

		// The explosion prefab: kept inactive, the controller instantiates it where a crash happens.
		var explosao = Obj("explosao");
		explosao.AddComponent<ParticleSystem>();
		explosao.AddComponent<ParticleAutoDestroy>();
		explosao.SetActive(false);

		var aplausos = Obj("aplausos", null, 0, 2, 5);
		aplausos.AddComponent<AudioSource>();

		// The rider. Children keep their place in this engine, so the body and the hair follow him.
		var player = Obj("Player", null, 0, 0, 0, "Player");
		Turn(player, 0, 90, 0);
		player.AddComponent<Rigidbody>();
		Box(player, 0.6f, 1.6f, 0.6f);
		// 0 the monocycle (RealStart plays it), 1-5 the crash sounds (one picked per level).
		var riderSounds = Sources(player, 6);
		var pc = player.AddComponent<PlayerController>();
		var startGui = player.AddComponent<StartGUI>();
		// Off until a pause or the level's end turns it on, so Dificuldade's timeScale holds in play
		// (pause.OnEnable has already set 1, or 0.75 in easy mode, when the scene starts).
		player.AddComponent<SituacaoJogando>().enabled = false;
		var pontos = player.AddComponent<Pontuacao2>();
		var score = player.AddComponent<SpeedScoreDisplay>();
		player.AddComponent<KillCount>();
		var invencible = player.AddComponent<Invencible>();
		var riderLook = Rend(player, "rider");

		var roda = Obj("roda", player, 0, -0.5f, 0, "roda");
		Turn(roda, 0, 90, 0);
		roda.transform.localScale = new Vector3(0.2f, 0.6f, 0.6f);
		var wheel = roda.AddComponent<WheelCollider>();
		var rodaMesh = Obj("rodaMesh", player, 0, -0.5f, 0);
		rodaMesh.AddComponent<WheelVisual>().rodaCollider = wheel;

		var corpo = Obj("corpo", player, 0, 0, 0);
		Anim(corpo, "GiroGeral", 1f, "PendeCorpo", 4f, "GiraBraco", 1f, "BatePalma", 0.5f,
			"Final1", 1f, "Final2", 1f, "Final3", 1f, "Final4", 1f, "Final5", 1f, "FinalGeral", 2f);
		corpo.AddComponent<AnimaComemora>();
		Box(corpo, 0.5f, 0.8f, 0.5f, true);
		corpo.AddComponent<ToqueCollider>().player = player;
		var corpoFollow = corpo.AddComponent<FollowTransform>();
		corpoFollow.targetTransform = player.transform;
		corpoFollow.faceForward = true;
		var ombro = Obj("ombro", corpo, 0, 0.3f, 0);
		var ombro2 = Obj("ombro2", corpo, 0, 0.3f, 0.2f);
		var ombro3 = Obj("ombro3", corpo, 0, 0.3f, -0.2f);
		var bigodao = Obj("bigodao", player, 0, 0.6f, 0.15f);
		Anim(bigodao, "bigode", 0.66f);
		var cabelo = Obj("cabelo", player, 0, 0.8f, 0);
		cabelo.AddComponent<FollowTransform>().targetTransform = player.transform;
		var orelha = Obj("orelha", player, 0, 0.7f, 0);
		var espatifo = Obj("espatifo", player, 0, 0, 0);
		espatifo.AddComponent<AudioSource>();

		pc.roda = wheel;
		pc.torque = 20; // settles near 100 rpm, about 5 m/s
		pc.corpo = corpo;
		pc.centrodeMassa = -0.5f;
		pc.explosao = explosao;
		pc.ventilador = ventilador;
		pc.followScript = follow;
		pc.shoulder = ombro.transform;
		pc.shoulder2 = ombro2.transform;
		pc.shoulder3 = ombro3.transform;
		pc.somMonociclo = riderSounds[0];
		pc.bigodao = bigodao;
		pc.espatifo = espatifo;
		startGui.exitEstilo = new GUISkin();
		startGui.quadrado = Tex("quadrado");
		pontos.roda = wheel;
		pontos.aplausos = aplausos;
		pontos.cabelo = cabelo;
		pontos.skinClaps = new GUISkin();
		pontos.janelaFinish = result;
		pontos.mainCamera = camera;
		score.roda = wheel;
		score.skinVeloScore = new GUISkin();
		score.skinPontos = new GUISkin();
		score.speed = Tex("speed");
		score.estatico = Tex("estatico");
		score.fundopreto = Tex("fundopreto");
		invencible.player = player;
		invencible.orelha = orelha;
		invencible.cabelo = cabelo;
		invencible.textura = Tex("textura");
		invencible.texturaOriginal = riderLook.material.mainTexture;
		invencible.inimigos = new[] { obstaculo, obstaculoMovel, bordaTras, bordaFrente };
		invencible.textureBotaoEmpty = new Sprite();
		invencible.hit = espatifo.GetComponent<AudioSource>();
		// The invincible button lives on START's persistent ad panel; a level loaded first gets a
		// hidden stand-in so Invencible has a button to write its countdown on.
		invencible.botaoInvencible = Engine.Objects.FirstOrDefault(o => o && o.name == "botaoInvencivel");
		if (invencible.botaoInvencible == null)
		{
			var botao = Obj("botaoInvencivel");
			botao.AddComponent<Image>();
			Obj("textInvencivel", botao).AddComponent<Text>();
			botao.SetActive(false);
			invencible.botaoInvencible = botao;
		}
		follow.target = player.transform;
		menu.player = player;
		menu.scriptControlador = pc;
		pausa.player = player;

		Decor(wheel, player);

		if (name == "M1L1")
		{
			var tutorial = player.AddComponent<TutorialInstru>();
			tutorial.tutorialEstilo = new GUISkin();
			tutorial.tutorialBorda = new GUISkin();
			tutorial.tutorialBordaBranca = new GUISkin();
			tutorial.boxRelogio = new GUISkin();
			tutorial.relogioPonteiro = ponteiro;
			tutorial.relogio = relogio;
			tutorial.scriptPonteiro = clock;
			// The arrows above the rider; TutorialInstru shows them.
			var flechas = Obj("flechas", null, 0, 2.5f, 0);
			var indicator = flechas.AddComponent<DirectionIndicator>();
			indicator.frente = Obj("frente", flechas, 0.5f, 2.5f, 0);
			indicator.tras = Obj("tras", flechas, -0.5f, 2.5f, 0);
			Rend(indicator.frente, "frente");
			Rend(indicator.tras, "tras");
			indicator.player = player;
			tutorial.flechas = flechas;
			flechas.SetActive(false);
		}

		// The ending, in every level (world 5 may be conquered in any of them): the stage lights up
		// under the rider and the stars come out; the moving obstacle is swept off and the clock removed.
		var final = Obj("final", null, 0, 0, -5, "final");
		var ending = final.AddComponent<FinalJogo>();
		ending.enabled = false;
		final.AddComponent<AudioSource>(); // shutter
		ending.fundo = fundo;
		ending.obstaculo = obstaculoMovel;
		ending.relogio = relogio;
		ending.player = player;
		ending.exit = new GUISkin();
		ending.finish = new GUISkin();
		ending.photoIcon = Tex("photoIcon");
		ending.palco = Obj("palco", final, 0, -1.5f, -5);
		Rend(ending.palco, "palco");
		ending.palco.SetActive(false);
		ending.estrelas = Obj("estrelas", final, 0, 4, -6);
		Rend(ending.estrelas, "estrelas");
		ending.estrelas.SetActive(false);

		if (Debug)
		{
			var tools = Obj("debugTools");
			tools.AddComponent<GodMode>();
			tools.AddComponent<TouchCounter>();
			tools.AddComponent<Screenshooter>().pause = Tex("pause");
			var photo = Obj("photoWindow");
			var window = photo.AddComponent<PhotoWindow>();
			photo.AddComponent<AudioSource>();
			window.exit = new GUISkin();
			window.quadrado = Tex("quadrado");
			window.photoIcon = Tex("photoIcon");
			var botaoFoto = Obj("botaoFoto").AddComponent<BotaoFoto>();
			botaoFoto.finish = new GUISkin();
			botaoFoto.quadrado = Tex("quadrado");
			botaoFoto.photoIcon = Tex("photoIcon");
			Obj("shareScreenshot").AddComponent<ShareScreenshot>();
			// A balloon above the rider that a touch hides.
			var balao = Box(Obj("balao", null, 0, 3, 0), 1, 1, 1);
			Obj("tocaObjeto").AddComponent<TocaObjeto>().@object = balao;
		}
	}

	// One of each décor mover, behind the track (z < 0), without colliders, in the camera's view of
	// the start (x within 2.5 m).
	static void Decor(WheelCollider wheel, GameObject player)
	{
		var canhao = Obj("canhao", null, -2, 1, -3);
		Anim(canhao, "tiro", 1f).clip.wrapMode = WrapMode.Once;
		var ciclos = canhao.AddComponent<AnimacaoCiclosFixos>();
		ciclos.velocidade = 1;
		ciclos.tempoDisparo = 1;
		ciclos.tempoCiclo = 3;

		var cuba = Obj("cuba", null, 2, 3, -3);
		Anim(cuba, "PendeCuba", 2f);
		cuba.AddComponent<AnimacaoCuba>().roda = wheel;

		var rodaGigante = Obj("rodaGigante", null, 2.2f, 2, -6);
		Anim(rodaGigante, "gira", 4f);
		var animPlayer = rodaGigante.AddComponent<AnimationPlayer>();
		animPlayer.velocidade = 1;
		animPlayer.aceleracao = 0.01f;
		animPlayer.position = 0.5f;

		var cortina = Obj("cortina", null, 0, 6, -4);
		cortina.AddComponent<ButtonMoveDown>().velocidade = 0.1f;

		var nuvem = Obj("nuvem", null, -2.5f, 5, -8);
		nuvem.AddComponent<ForwardMover>().velocidade = 0.3f;

		// Nothing plays the pendulum but the Animation itself (Unity's play automatically).
		var pendulo = Obj("pendulo", null, -2, 4, -3);
		Anim(pendulo, "pendulo", 2f).Play();
		pendulo.AddComponent<PendulumAnimator>();

		var plataforma = Obj("plataforma", null, 2.5f, -1, -2);
		var ciclo = plataforma.AddComponent<PlatformCycle>();
		ciclo.timerComeco = 1;
		ciclo.timerFica = 2;
		ciclo.veloDesce = 1;
		ciclo.veloSobe = 1;
		ciclo.deslocaY = -2; // a world height

		var bandeira = Obj("bandeira", null, -1, 4, -3);
		var wave = bandeira.AddComponent<RotationWave>();
		wave.amplitude = 1;
		wave.aceleracao = 1;

		var cachoeira = Obj("cachoeira", null, 2.4f, 0, -5);
		cachoeira.AddComponent<SfxConstante>();
		cachoeira.AddComponent<AudioSource>();

		// Rings once the rider, having come near, rides off again.
		var sino = Obj("sino", null, -2, 1, -2.5f);
		var sfx = sino.AddComponent<SfxDistancia>();
		sino.AddComponent<AudioSource>();
		sfx.referencial = player;
		sfx.distanciaMin = 3;
		sfx.distanciaMax = 5;

		Obj("catavento", null, 1.8f, 3, -3).AddComponent<Spinner>().velocidade = 45;

		var holofote = Obj("holofote", null, 0, 5, -2);
		holofote.AddComponent<TargetFollowObject>().fatorRotacao = 0.5f;

		// A cart the wind pushes along X behind the track: its own wheel's torque grows 0.3 a second.
		var carrinho = Obj("carrinho", null, -2.5f, -1, -6);
		Turn(carrinho, 0, 90, 0);
		carrinho.AddComponent<Rigidbody>();
		var rodaCarrinho = Obj("rodaCarrinho", carrinho, -2.5f, -1.3f, -6);
		Turn(rodaCarrinho, 0, 90, 0);
		rodaCarrinho.transform.localScale = new Vector3(0.1f, 0.4f, 0.4f);
		var vento = carrinho.AddComponent<Vento>();
		vento.roda = rodaCarrinho.AddComponent<WheelCollider>();
		vento.ventoFavor = 0.3f;

		var peixe = Obj("peixe", null, 1, -2, -4);
		var mover = peixe.AddComponent<WaveMover>();
		mover.amplitude = 1;
		mover.deslocamento = -4; // z swings between -5 and -3

		var passaro = Obj("passaro", null, -1.5f, 4, -1.5f);
		var mover2 = passaro.AddComponent<WaveMover2D>();
		mover2.amplitude = 1;
		mover2.deslocamento = -1.5f; // x and z swing between -2.5 and -0.5

		Obj("engrenagem", null, 1.5f, 1, -3).AddComponent<XSpinConstant>().velocidade = 90;
		Obj("piao", null, -1.5f, -1, -3).AddComponent<YSpinOnFire>().velocidade = 90;
		Obj("rodaDecor", null, 2, -1, -3).AddComponent<ZSpinOnPlay>().velocidade = 60;
		Obj("nuvem2", null, 1, 5, -8).AddComponent<deslocaZ>().velocidade = -0.2f;
		Obj("pivo", null, 0, 0, -3).AddComponent<giradorPivotPlayer>().veloY = 0.01f;
		Obj("moinho", null, -2.2f, 2, -4).AddComponent<giradorUniversalLocal>();

		var tecla = Obj("tecla", null, -2, -1, -2);
		var xilo = tecla.AddComponent<teclaXilo>();
		xilo.timerComeco = 0.5f;
		xilo.timerFica = 0.5f;
		xilo.veloDesce = 2;
		xilo.veloSobe = 2;
		xilo.deslocaY = -1.5f;
	}
}
