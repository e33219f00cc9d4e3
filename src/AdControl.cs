/*
 * Keeps one persistent object that gates play on each scene load: it picks admode from the scene's
 * PlayerPrefs keys, disables the player's PlayerController, and shows a start button plus either
 * an ad button or an invincibility button. A finished ad stores the scene's "a" key as 2 and
 * reloads the scene, so the next load offers invincibility instead. BotaoStart re-enables the
 * controller and hides all buttons.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;

[System.Serializable]
public class AdControl : MonoBehaviour {
	public int admode;
	public GameObject botaoAnuncio;
	public GameObject botaoInvencivel;
	public GameObject botaoStart;
	public PlayerController scriptControlador;
	public GameObject player;//referencia do player em cena
	public Text textAnuncio;
	public bool setado;
	public Sprite txtInvencivel;
	public GameObject panelAd;

	public virtual void  Start (){
		// Surviving scene loads is what lets OnLevelWasLoaded run for each later scene.
		DontDestroyOnLoad(transform.gameObject);
		panelAd = GameObject.FindGameObjectWithTag("adsystem");
	}

	public virtual void  OnLevelWasLoaded (){
		// Any scene other than LEVEL and START writes "jogando" as "start"; AnimacaoCuba only
		// animates while it reads "true".
		if (Application.loadedLevelName != "LEVEL" && Application.loadedLevelName != "START")
			PlayerPrefs.SetString("jogando", "start");
		
		panelAd.SetActive(true);
		setado = false;
		// The "a" check wins: "a"=2 with "k"=9 gives admode 2, "a"=0 with "k"=6 gives 1, and "k"=5
		// gives 0.
		if (PlayerPrefs.GetInt(Application.loadedLevelName + "a") == 2)
			admode = 2;
		else if (PlayerPrefs.GetInt(Application.loadedLevelName + "k") > 5)
			admode = 1;
		else
			admode = 0;
		// Hiding all three first leaves LEVEL and START with no buttons.
		botaoInvencivel.SetActive(false);
		botaoAnuncio.SetActive(false);
		botaoStart.SetActive(false);
		if (Application.loadedLevelName != "LEVEL" && Application.loadedLevelName != "START") {
			DesligaControlador();
			botaoStart.SetActive(true);
			botaoAnuncio.SetActive(admode == 1);
			botaoInvencivel.SetActive(admode == 2);
		}
	}

	public virtual void  Awake (){
		if (Advertisement.isSupported == true) {
			if (Application.platform == RuntimePlatform.Android) {
				Advertisement.Initialize ("ANDROID_GAME_ID", false);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Advertisement.Initialize ("IOS_GAME_ID", false);
			} else {
				Debug.Log ("Platform not supported");
			}
		}
	}

	public virtual void  MostraAnuncio (){
		print("clicou");
		var options = new ShowOptions();
		options.pause = true;
		options.resultCallback = HandleShowResult;
		
		if(Advertisement.isReady()){
			Advertisement.Show(null,options);
			print("clicou yiiiii");
			
		}else
			textAnuncio.text = "Add not available";
	}

	public virtual void  HandleShowResult ( ShowResult  result  ){
		//Continue o jogo
		if (result == ShowResult.Finished) {
			// Stored under the scene name so the reload below reads it back in OnLevelWasLoaded.
			PlayerPrefs.SetInt(Application.loadedLevelName + "a",2) ;
			admode = 2;
			Debug.LogWarning("Mostrou anuncio");
			Application.LoadLevel(Application.loadedLevelName);
		}
		else if (result == ShowResult.Skipped) {
			Debug.LogWarning("The ad was skipped before reaching the end.");
		}
		else if (result == ShowResult.Failed) {
			Debug.LogError("The ad failed to be shown.");
		}
	}

	/// <summary>
	/// Needs an object tagged Player that carries PlayerController, or this call throws.
	/// </summary>
	public virtual void  DesligaControlador (){
		((PlayerController) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerController))).enabled = false;
	}

	public virtual void  LigaControlador (){
		((PlayerController) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerController))).enabled = true;
	}

	public virtual void  BotaoInvencivel (){
		((Invencible) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Invencible))).invencible = true;
	}

	public virtual void  BotaoStart (){
		LigaControlador();
		// setado is cleared on every load and set only here.
		setado=true;
		botaoInvencivel.SetActive(false);
		botaoAnuncio.SetActive(false);
		botaoStart.SetActive(false);
	}
	
}
