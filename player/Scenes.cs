// Builds each scene's objects in code, as Unity's scene files would, with placeholder art (blank
// textures named after their fields, plain GUISkins, clips with plain lengths) and each script's
// references set as the inspector would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static bool Debug;
	// The uGUI buttons' onClick, as the scenes wire them: button object -> handler.
	public static readonly Dictionary<GameObject, Action> Clicks = new Dictionary<GameObject, Action>();

	public static void Build(string name)
	{
		if (name == "START") BuildStart();
		else if (name == "LEVEL") BuildMenu();
		else BuildLevel(name);
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		return go;
	}

	static Texture2D Tex(string name)
	{
		var t = new Texture2D(4, 4, TextureFormat.RGB24, false);
		t.name = name;
		return t;
	}

	static Animation Anim(GameObject go, params object[] clipsAndLengths)
	{
		var a = go.AddComponent<Animation>();
		for (int i = 0; i < clipsAndLengths.Length; i += 2)
		{
			var clip = new AnimationClip((string)clipsAndLengths[i], Convert.ToSingle(clipsAndLengths[i + 1]));
			a.AddClip(clip, clip.name);
		}
		return a;
	}

	static GameObject UiButton(string name, GameObject parent, float x, float y, Action onClick)
	{
		var button = Obj(name, parent, x, y);
		Clicks[button] = onClick;
		return button;
	}

	static void BuildStart()
	{
		Obj("PreStart").AddComponent<PreStart>();
		var trilha = Obj("trilha", tag: "trilha");
		trilha.AddComponent<SonsTrilha>();
		for (int i = 0; i < 5; i++) trilha.AddComponent<AudioSource>();

		// The ad panel is a screen-space canvas: its buttons' positions are screen pixels.
		var adControl = Obj("AdControl");
		var ad = adControl.AddComponent<AdControl>();
		var panel = Obj("panelAd", adControl, tag: "adsystem");
		ad.botaoStart = UiButton("botaoStart", panel, 360, 520, ad.BotaoStart);
		ad.botaoAnuncio = UiButton("botaoAnuncio", panel, 160, 520, ad.MostraAnuncio);
		ad.textAnuncio = ad.botaoAnuncio.AddComponent<Text>();
		ad.botaoInvencivel = UiButton("botaoInvencivel", panel, 560, 520, ad.BotaoInvencivel);
		ad.botaoInvencivel.AddComponent<Image>();
		Obj("textInvencivel", ad.botaoInvencivel, 560, 520).AddComponent<Text>();
		ad.txtInvencivel = new Sprite();

		if (!Debug) return;
		var report = Obj("DebugReport").AddComponent<DebugReport>();
		report.texto = Obj("texto", report.gameObject);
		report.texto2 = Obj("texto2", report.gameObject);
		report.texto3 = Obj("texto3", report.gameObject);
		foreach (var t in new[] { report.texto, report.texto2, report.texto3 }) t.AddComponent<Text>();
	}

	static void BuildMenu()
	{
		var camera = Obj("Main Camera", z: -10, tag: "MainCamera");
		camera.AddComponent<Camera>();

		var startObject = Obj("start");
		Anim(startObject, "Start", 2f);
		var menu = startObject.AddComponent<start>();
		menu.creditos = Tex("creditos");
		menu.exit = new GUISkin();
		menu.fechou = new GUISkin();
		menu.botaoInfo = Tex("botaoInfo");
		menu.botaoConfig = Tex("botaoConfig");
		menu.botaoRank = Tex("botaoRank");
		menu.botaoVolta = Tex("botaoVolta");
		menu.quadrado = Tex("quadrado");
		menu.ilustraAbertura = Obj("ilustraAbertura", startObject, 0, 0, 5);
		menu.painelVerso = Obj("painelVerso", startObject, 0, 0, 5);
		menu.painelVersoIlus = Obj("painelVersoIlus", startObject, 0, 0, 5);
		menu.painelVersoIlus.AddComponent<Renderer>();

		// Level buttons in a 5 x 5 grid, one row a world, where the main camera shows them.
		menu.painelBotoes = Obj("painelBotoes");
		menu.painelBotoes.AddComponent<BotaoSeletor>().enabled = false;
		for (int mundo = 1; mundo <= 5; mundo++)
			for (int level = 1; level <= 5; level++)
			{
				var button = Obj("M" + mundo + "L" + level, menu.painelBotoes, (level - 3) * 1.1f, (3 - mundo) * 1.1f);
				button.transform.localScale = new Vector3(0.8f, 0.8f, 0.1f);
				button.AddComponent<Collider>();
			}

		// The settings toggles stand in front of the level buttons.
		menu.painelConfig = Obj("painelConfig", z: -1);
		var config = menu.painelConfig.AddComponent<Config>();
		menu.painelConfig.AddComponent<AudioSource>();
		config.exit = new GUISkin();
		config.quadrado = Tex("quadrado");
		config.botaoMusica = Obj("botaoMusica", menu.painelConfig, -1, 1.2f, -1);
		config.botaoControl = Obj("botaoControl", menu.painelConfig, -1, 0, -1);
		// Below the reset dialog: a press on the toggle must not land on the dialog's Y E S, drawn that frame.
		config.botaoReset = Obj("botaoReset", menu.painelConfig, -1, -2.4f, -1);
		foreach (var toggle in new[] { config.botaoMusica, config.botaoControl, config.botaoReset })
		{
			toggle.transform.localScale = new Vector3(0.5f, 0.5f, 0.1f);
			toggle.AddComponent<Collider>();
		}
		menu.painelConfig.SetActive(false);

		menu.cameraRank = Obj("cameraRank", z: -10);
		menu.cameraRank.AddComponent<Camera>();
		var ranking = menu.cameraRank.AddComponent<Ranking>();
		ranking.ranking = new GUISkin();
		ranking.totalzao = new GUISkin();
		ranking.photoIcon = Tex("photoIcon");
		ranking.quadrado = Tex("quadrado");

		var here = Obj("StartHere").AddComponent<StartHere>();
		here.starthere = Obj("starthere", here.gameObject, -2.2f, 2.2f);
		menu.botaoLock = Obj("botaoLock", startObject, 0, -4);
		Obj("SituacaoJogando").AddComponent<SituacaoJogando>();
	}
}
