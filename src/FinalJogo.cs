/*
 * Plays the end-of-game sequence. On the first frame it bumps the "fechou" counter, then it fades
 * the background from gray to black, slides the obstacle along x and fades out the soundtrack's
 * in-game track. Once the background is pure black, it removes the clock, places the stage under
 * the player, shows the stars and advances the stage's fade timer. After that timer passes 3,
 * OnGUI shows a congratulations label. A photo button saves a screenshot through
 * ScreenshotManager, whose finish event swaps the button for a "saved" label.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class FinalJogo : MonoBehaviour {
	public GameObject fundo;
	public GameObject obstaculo;
	public GameObject palco;
	public GameObject relogio;
	public GameObject estrelas;
	public float fadeProgress;
	public float endTimer;
	public Color lerpedColor = Color.gray;
	public Color lerpedColor2 = Color.black;
	bool mandaBala;
	public GUISkin exit;
	public GameObject player;
	public bool soma = true;
	public SonsTrilha script;
	
	public bool savedScreenshot, hideGUI;
	public Texture2D photoIcon;
	public int Counter;
	public GUISkin finish;

	public GameObject panelAd;

	
	void  Start (){
		player = GameObject.FindGameObjectWithTag("Player");
		script = (SonsTrilha)GameObject.FindGameObjectWithTag("trilha").GetComponent(typeof(SonsTrilha));
		panelAd = GameObject.FindGameObjectWithTag("adsystem");
		panelAd.SetActive(false);
		ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
	}
	
	void  Update (){
		// soma limits the increment to one per instance, not one per frame.
		if(soma == true){
			
			PlayerPrefs.SetInt("fechou",PlayerPrefs.GetInt("fechou") + 1);
		soma = false;
			}
		
		// At 10 per second the Lerp factor passes 1 after about 0.1 s. Color.Lerp clamps its
		// factor, so the colour then stays exactly black.
		fadeProgress += 10 * Time.deltaTime;
		lerpedColor = Color.Lerp( Color.gray, Color.black, fadeProgress  );
		fundo.renderer.material.SetColor("_Color",lerpedColor);
		// lerpedColor2 is only recomputed after black is reached, so the stage shows the previous
		// frame's value, starting from black.
		palco.renderer.material.SetColor("_Color",lerpedColor2);
		obstaculo.transform.position = new Vector3(obstaculo.transform.position.x+100*Time.deltaTime,obstaculo.transform.position.y,obstaculo.transform.position.z);
		// The exact comparison can succeed because of the clamped Lerp. From then on this branch
		// runs every frame.
		if(fundo.renderer.material.color == Color.black){
			Destroy( relogio );
			palco.SetActive(true );
			palco.transform.position = new Vector3(player.transform.position.x,palco.transform.position.y,palco.transform.position.z);
			palco.transform.position = new Vector3(palco.transform.position.x,palco.transform.position.y,player.transform.position.z);
			mandaBala = true;	
			lerpedColor2 = Color.Lerp( Color.black, Color.gray, endTimer  );
			endTimer += 10* Time.deltaTime  ;
			estrelas.SetActive(true );
			
		}
		// Volume drops by 0.1 per frame regardless of frame time, so from 1 it is silent after ten
		// frames.
		if(script.somDurante.volume > 0 )script.somDurante.volume = script.somDurante.volume - 0.1f;
	}
	
	
	
	void OnGUI() {
		// endTimer grows 10 per second, so the label appears roughly 0.3 s after the background
		// turns black.
		if( endTimer > 3 ){
			GUI.skin = exit;
			GUI.skin.label.fontSize = Screen.width/15;
			GUI.skin.label.normal.textColor = Color.white;
			GUI.skin.label.normal.background = null ;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label( new Rect( Screen.width * 0.05f, Screen.height * 0.15f , Screen.width * 0.9f,Screen.height * 0.1f ), "Congratulations!" );
			GUI.skin.label.fontSize = Screen.width/20;
		}
		
		if( hideGUI == false)this.BotaoFoto();
		
	}

	
	public virtual void BotaoFoto() {

		GUI.skin = finish;
		GUI.skin.box.normal.background = null ;
		GUI.skin.button.padding.top = 0;
		GUI.skin.button.normal.background = null ;
		GUI.skin.label.fontSize = Screen.width / 25;
		GUI.Box( new Rect( Screen.width * 0.05f, Screen.height * 0.92f, Screen.width * 0.2f, Screen.width * 0.2f ), "" );
		if ( savedScreenshot == false ){
			
			if( GUI.Button( new Rect( Screen.width * 0.05f, Screen.height * 0.90f, Screen.width * 0.08f, Screen.width * 0.08f ), photoIcon ) ){
				StartCoroutine( ScreenshotManager.Save( "Bamba", "Bamba", true ) );
				// Sets hideGUI for the rest of this frame, so OnGUI skips the photo controls until
				// the end of the frame.
				StartCoroutine( HideGUI() );
				if(!audio.isPlaying)audio.Play();
			}
		} else {
			GUI.Label( new Rect( Screen.width * 0.05f, Screen.height * 0.92f, Screen.width * 0.08f, Screen.width * 0.08f ), "saved" );
		}
		
	}
	public virtual IEnumerator HideGUI() {
		hideGUI = true;
		yield return new WaitForEndOfFrame();
		hideGUI = false;
	}
	public virtual void ScreenshotSaved() {
		Debug.Log( "screenshot finished saving" );
		// Runs on ScreenshotManager.ScreenshotFinishedSaving. After this, the button stays
		// replaced by the "saved" label.
		savedScreenshot = true;
	}

	public virtual void OnDestroy() {
		// Removes the handler added in Start, so the static event no longer calls this destroyed
		// instance.
		ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
	}

}
