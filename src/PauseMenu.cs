/*
 * Shows an exit-confirmation window with a photo button beneath it. Start gathers the player, its
 * PlayerController, the soundtrack script (only when the trilha pref is 1), two AudioSources and
 * the ad panel, then hides ads. OnEnable hands control over from the pause component. Yes or
 * Escape reloads LEVEL, and No restores sound, ads and pause. ScreenshotSaved, raised by
 * ScreenshotManager, swaps the photo button for a saved label.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PauseMenu : MonoBehaviour {

	public GUISkin exit;
	public Texture quadrado;
	public bool ligaJanela;
	private bool firstStart;
	public GameObject player;

	public SonsTrilha script;

	public PlayerController scriptControlador;

	public AudioSource somPause;
	public bool savedScreenshot;
	public Texture2D photoIcon;
	public bool hideGUI;
	public GUISkin finish;
	public GameObject diafragma;
	public int apertureStep;
	public AudioSource somFoto;
	public GameObject panelAd;

	public PauseMenu()
	{
		firstStart = true;
	}

	//QUANDO Liga
	public virtual void Start(){
		
		player = GameObject.FindGameObjectWithTag("Player");
			// script is filled only when trilha is 1, so every later use of it sits behind the
			// same pref check.
			if(PlayerPrefs.GetInt("trilha") == 1)
				script =(SonsTrilha) GameObject.FindGameObjectWithTag("trilha").GetComponent(typeof(SonsTrilha));
		scriptControlador = (PlayerController)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerController));
		((PlayerController)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerController))).somMonociclo.Stop();
			// Each PauseMenu instance that starts gets ScreenshotSaved called until it is destroyed.
			ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
		// At least two AudioSources are needed here: index 0 is the pause sound and index 1 the
		// shutter sound.
		Component[] audios = this.GetComponents(typeof(AudioSource));
			somPause = (AudioSource)audios[0];
			somFoto = (AudioSource)audios[1];

		panelAd = GameObject.FindGameObjectWithTag("adsystem");

		DesligaAds();
	}
	
	/// <summary>
	/// Unity calls OnEnable before Start, so on the first enable player and scriptControlador must
	/// already be assigned. Clearing savedScreenshot brings the photo button back whenever the menu
	/// reopens.
	/// </summary>
	public virtual void OnEnable(){
		(GetComponent(typeof(pause)) as pause).enabled = false;
		(player.GetComponent(typeof(SituacaoJogando)) as SituacaoJogando).enabled = true;
		scriptControlador.somMonociclo.Stop();
		savedScreenshot = false;
	}
	
	
	//RODANDO!
	public virtual void Update(){
		// The fade is 0.1 per frame, not per second, so full volume is gone after ten frames.
		if(PlayerPrefs.GetInt("trilha") == 1 && script.somDurante.volume > 0)
			script.somDurante.volume = script.somDurante.volume - 0.1f;

		if(Input.GetKeyDown(KeyCode.Escape)){
			PlayerPrefs.SetString("jogando","true");
			Application.LoadLevel("LEVEL");
			panelAd.SetActive(true);
		}
	}
	
	public virtual void OnGUI(){
		if(!hideGUI){
		this.PauseWindow ();
		this.BotaoFoto ();
		}

	}

	public virtual void PauseWindow(){
		GUI.skin = exit;
		GUI.skin.box.fontSize = Screen.width/10;
		GUI.skin.box.padding.bottom = 0;
		// Example on an 800-pixel-wide screen: the box is a 400-pixel square and the top padding
		// is 200 - 100 - 20 = 80. These settings are written into the assigned skin, so they stay
		// on it.
		GUI.skin.box.padding.top = (int)((Screen.width*0.25f) - (Screen.width*0.25f*0.5f)  - (Screen.width*0.025f));
		GUI.skin.box.normal.background = (Texture2D)quadrado;
		GUI.skin.button.normal.background = null;
		
		GUI.Box(new Rect((Screen.width*0.25f), (Screen.height - Screen.width*0.5f)/2, Screen.width*0.5f, Screen.width*0.5f), "E X I T");
		GUI.Label(new Rect((Screen.width*0.3f), (Screen.height - Screen.width*0.5f)/2 + Screen.width*0.25f, Screen.width*0.4f, Screen.width*0.02f),string.Empty);

		GUI.skin.button.fontSize = Screen.height/30;
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
		// Both buttons sit 0.33 screen widths below the top of the box (264 pixels at width 800)
		// and split its width in half.
		if (GUI.Button(new Rect((Screen.width*0.25f), ( (Screen.height - Screen.width*0.5f)/2) + 0.33f*Screen.width, (Screen.width*0.25f), (Screen.width*0.14f)), "Y E S")){
			PlayerPrefs.SetString("jogando","true");
			Application.LoadLevel("LEVEL");
		}

		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
		// No restarts the unicycle sound, re-enables pause and ads, and undoes the soundtrack fade
		// from Update.
		if(GUI.Button(new Rect(Screen.width*0.5f, ( (Screen.height - Screen.width*0.5f)/2) + 0.33f*Screen.width, Screen.width*0.25f, Screen.width*0.14f), "N O")){
			scriptControlador.somMonociclo.Play();
			PlayerPrefs.SetString("jogando","true");
			(GetComponent(typeof(pause)) as pause).enabled = true;
			panelAd.SetActive(true);
			if(!somPause.isPlaying)
				somPause.Play();
			if(PlayerPrefs.GetInt("trilha") == 1)
				script.somDurante.volume = 1;
		}

	}

	public virtual void BotaoFoto(){
		GUI.skin = finish;
		
		GUI.skin.box.normal.background = (Texture2D)quadrado;
		GUI.skin.button.padding.top = 0;
		GUI.skin.button.normal.background = null;
		GUI.skin.label.fontSize = Screen.width/20;
		GUI.Box(new Rect(Screen.width*0.25f, ( (Screen.height - Screen.width*0.5f)/2) + Screen.width*0.55f,Screen.width*0.5f, Screen.width*0.2f), string.Empty);

		if(savedScreenshot == false){
			if (GUI.Button(new Rect(Screen.width*0.45f, ( (Screen.height - Screen.width*0.5f)/2) + Screen.width*0.6f, Screen.width*0.1f, Screen.width*0.1f), photoIcon))
			{
				// HideGUI makes OnGUI skip drawing until this frame ends.
				StartCoroutine(ScreenshotManager.Save ("Bamba", "Bamba", true));
				StartCoroutine(HideGUI());
				if(!somFoto.isPlaying)
					somFoto.Play();
			}
		}
		else
			GUI.Label(new Rect(Screen.width*0.25f,( (Screen.height - Screen.width*0.5f)/2) + Screen.width*0.6f, Screen.width*0.5f, Screen.width*0.1f),"saved to gallery");
	}

	public virtual IEnumerator HideGUI(){
		hideGUI = true;
		yield return new WaitForEndOfFrame();
		hideGUI = false;
	}
	
	public virtual void ScreenshotSaved(){
		Debug.Log("screenshot finished saving");
		savedScreenshot = true;
	}

	public virtual void OnDestroy(){
		ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
	}

	/// <summary>
	/// After a save, the first call shows diafragma and jumps Abre to its end. The next 199 calls
	/// rewind Abre to 0, and from apertureStep 200 on the method does nothing.
	/// </summary>
	public virtual void Diafragma(){
		if(savedScreenshot == true){
			print(diafragma.animation["Abre"].time);
			if(apertureStep < 1)
			{
				apertureStep++;
				diafragma.SetActive(true);
				diafragma.animation["Abre"].time = diafragma.animation["Abre"].length;
			}
			else
				if(apertureStep > 0 && apertureStep < 200)
				{
					apertureStep++;
					diafragma.animation["Abre"].time = 0;
				}
		}
	}

	public virtual void DesligaAds(){
		panelAd.SetActive(false);
	}
	
}
