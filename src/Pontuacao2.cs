/*
 * Counts applause while the wheel stands still and drives the end-of-level sequence. Update copies
 * the wheel rpm and then branches on the jogando pref. During play outside M1L1 it runs Static. On
 * levelComplete or mundoComplete it stores claps under the level name plus "c" and advances
 * posicaoPlacafinal at 100 per second, then opens the finish window or the ending. EstadoBracos
 * carries the arm state.
 */
using UnityEngine;

[System.Serializable]
public class Pontuacao2 : MonoBehaviour {
	
	public WheelCollider roda;
	private float rpm;
	private bool veloMax;
	private bool veloScore;
	public bool veloStatic;
	private float i;
	private float timerParado;
	private float timerPalma;
	private bool ligado;
	private float posicaoPlacafinal;
	public GameObject aplausos;
	public float volAplauso;
	public int claps;
	
	public Vector3 screenPosition;
	public GameObject cabelo;
	public GUISkin skinClaps;
	public LevelResultScreen janelaFinish;
	public GameObject mainCamera;
	public bool notTutorial;
	public Pontuacao2()
	{
		notTutorial = true;
	}
	
	// Use this for initialization
	public virtual void Start () {
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		if(Application.loadedLevelName == "M1L1")
			notTutorial = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		rpm = roda.rpm;
		if(PlayerPrefs.GetString("jogando") == "true" && notTutorial){
		 this.Static();
		}
		else if(PlayerPrefs.GetString("jogando") == "levelComplete"){
			((SituacaoJogando)GetComponent(typeof(SituacaoJogando))).enabled = true;
			PlayerPrefs.SetInt(Application.loadedLevelName+"c" , claps);
			// posicaoPlacafinal reaches 40 after about 0.4 seconds. After that, the finish window
			// opens and the camera's pause component is turned off.
			if(posicaoPlacafinal < 40){
				posicaoPlacafinal += 100*Time.deltaTime;
				PlayerPrefs.SetInt("EstadoBracos", 2);
			}
			else{
				janelaFinish.enabled = true;
				((MonoBehaviour)mainCamera.GetComponent(typeof(pause))).enabled = false;
			}
		}
		else if(PlayerPrefs.GetString("jogando") == "mundoComplete"){
			((SituacaoJogando)GetComponent(typeof(SituacaoJogando))).enabled = true;
					PlayerPrefs.SetInt(Application.loadedLevelName+"c" , claps);
					// When MundoConquistado is 5, the ending runs about 3 seconds (300 at 100 per
					// second) with arm state 3. After that, LEVEL loads, starting becomes 2 and
					// the level's "k" counter goes up.
					if(PlayerPrefs.GetInt("MundoConquistado") == 5){
						if (posicaoPlacafinal < 300 ){
							GameObject final = GameObject.FindGameObjectWithTag("final");
							posicaoPlacafinal += 100*Time.deltaTime;
							PlayerPrefs.SetInt("EstadoBracos", 3);
							((MonoBehaviour)final.GetComponent(typeof(FinalJogo))).enabled = true;
							((MonoBehaviour)mainCamera.GetComponent(typeof(pause))).enabled = false;
						}
						else {
							Application.LoadLevel("LEVEL");
							PlayerPrefs.SetInt("starting", 2);
							PlayerPrefs.SetInt(Application.loadedLevelName+"k" , PlayerPrefs.GetInt((Application.loadedLevelName+"k")) + 1);
						}
					}
					else
					if(posicaoPlacafinal < 40){
					posicaoPlacafinal += 100*Time.deltaTime;
					PlayerPrefs.SetInt("EstadoBracos", 2);
						((MonoBehaviour)mainCamera.GetComponent(typeof(pause))).enabled = false;
					}
					else{
					janelaFinish.enabled = true;
					}
		}
	}
	
	public virtual void Velocidade(){
		// veloMax turns on above 90 rpm and turns off only below 30, so speeds in between keep the
		// current state.
		if(Mathf.Abs(rpm) > 90)
			veloMax = true;
		if( veloMax && Mathf.Abs(rpm) < 30)
			veloMax = false;
		
	}
	
	public virtual void Static(){
		// Under 30 rpm counts as standing still, and 2 seconds of it start the applause. Volume is
		// set before it rises by 0.5 per second, so it nears 1 after about 2 seconds.
		if( Mathf.Abs(rpm) < 30 ){	
			timerParado += 1*Time.deltaTime;
			if(timerParado > 2){
				PlayerPrefs.SetInt("EstadoBracos", 1);
				if(!aplausos.audio.isPlaying)
					aplausos.audio.Play();
					if(volAplauso < 1){
						aplausos.audio.volume = volAplauso;
					volAplauso += 0.5f*Time.deltaTime;
					}
				// timerPalma is set to 0.0001 rather than 0 so it counts as running; one clap is
				// added every 2 seconds.
				if(timerPalma == 0 || timerPalma > 2){
					claps ++;
					timerPalma = 0.0001f;
					// The counter is placed over cabelo. y is flipped because GUI coordinates grow
					// downward.
					screenPosition = Camera.main.WorldToScreenPoint (cabelo.transform.position);
					screenPosition.y = Screen.height - screenPosition.y;
				}
				else 
					timerPalma += 1*Time.deltaTime;
			}
		}
		else{
			// Any movement resets both timers, so the next stop waits 2 seconds again and counts
			// its first clap at once. Applause fades at 1 per second and then stops.
			timerParado = 0;
			timerPalma = 0;
			PlayerPrefs.SetInt("EstadoBracos", 0);
			if(volAplauso > 0){
				volAplauso -= 1*Time.deltaTime;
				aplausos.audio.volume = volAplauso;
			}
			else
				aplausos.audio.Stop();
		}
	}
	
	public virtual void DesligadoOnGUI(){
		GUI.skin = skinClaps;
		
		GUI.skin.label.fontSize = Screen.height/15;
		
		screenPosition.y = screenPosition.y - 20*Time.deltaTime;
		// The count drifts up 20 pixels per second. While a clap interval runs, alpha is 1 -
		// timerPalma, so the text is fully clear from 1 second on. Otherwise it keeps fading by 1
		// per second.
		if(timerPalma > 0 && timerPalma < 2 ){
			Color vermelhaAux = GUI.skin.label.normal.textColor;
			vermelhaAux.a = 1 - timerPalma;
			GUI.skin.label.normal.textColor = vermelhaAux;
		}
		else{
			float opacidade = GUI.skin.label.normal.textColor.a - 1 * Time.deltaTime;
			Color vermelhaAux = GUI.skin.label.normal.textColor;
			vermelhaAux.a = opacidade;
			GUI.skin.label.normal.textColor = vermelhaAux;
		}
		
		GUI.Label (new Rect(screenPosition.x,screenPosition.y - Screen.height/10,Screen.width/4,Screen.width/4),""+claps);
	}
}
