/*
 * Keeps a debug overlay alive across scene loads. Every frame it shows the "jogando" pref, whether
 * the Player-tagged object's PlayerController is enabled, and that controller's current direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugReport : MonoBehaviour {
	
	public GameObject texto,texto2,texto3;
	public AdControl scriptAd;
	public SmoothFollow followScript;
	public PlayerController scriptControlador;
	
	// Use this for initialization
	public virtual void Start (){
	DontDestroyOnLoad ( transform.gameObject );
	}
	
	// Update is called once per frame
	public virtual void Update (){
		this.texto.GetComponent<Text>().text = PlayerPrefs.GetString("jogando");
		ChecaControlador();
	}
	
	public virtual void CameraSetting (){
	followScript = (SmoothFollow)(Camera.mainCamera.GetComponent ( typeof( SmoothFollow ) ));
	if(followScript.enabled)texto3.GetComponent<Text>().text = "smooth follow on";else texto3.GetComponent<Text>().text = "smooth follow off";
	}
	
	public virtual void ChecaControlador (){
	// Looks up the Player-tagged object every frame. texto3 is also written by CameraSetting, so
	// the text shows whichever of the two ran last.
	scriptControlador = (PlayerController)(GameObject.FindGameObjectWithTag ( "Player" ).GetComponent ( typeof( PlayerController ) ));
	if(scriptControlador.enabled)texto3.GetComponent<Text>().text = "controlador on";else texto3.GetComponent<Text>().text = "controlador off";
	texto2.GetComponent<Text>().text = scriptControlador.direcao.ToString();	
	}

}
