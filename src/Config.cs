/*
 * Runs a settings screen with three toggle buttons in the scene: music, control mode and reset.
 * Start reads the saved choices from PlayerPrefs and slides each button to match. After that,
 * every frame the mouse handler flips a clicked button's state and moves it 0.26 units along x.
 * Music and control changes are written back to the "trilha" and "control" prefs, and a music
 * change also sets the volume of the soundtrack object's two sources. While reset is on, OnGUI
 * draws a confirmation box whose yes button clears all prefs, destroys the soundtrack object and
 * loads scene 0.
 */
using UnityEngine;
[System.Serializable]
public class Config : MonoBehaviour {
	
	public GameObject botaoMusica;
	bool musicaEstado;
	/// <summary>
	/// Last music state already applied to the audio; Musica only touches prefs and volumes when
	/// musicaEstado differs from it.
	/// </summary>
	bool musicaEstadoTemp;
	public SonsTrilha scriptTrilha;
	public GameObject botaoControl;
	bool controlEstado;
	public GameObject botaoReset;
	bool resetEstado;
	public GUISkin exit;
	public Texture2D quadrado;
	public GameObject trilha;

	void Start () {
		// Both lookups find the object tagged "trilha". Musica reads scriptTrilha from the first
		// Update on.
		scriptTrilha = (SonsTrilha)GameObject.FindGameObjectWithTag("trilha").GetComponent(typeof(SonsTrilha));
		trilha = GameObject.FindGameObjectWithTag("trilha");
		// Sets the starting states and button positions from the saved prefs before the first
		// Update reads clicks.
		SetMusica();
		SetControl();
		SetReset();
	}
	
	// Update is called once per frame
	void Update () {
		Musica();
		Control();
		// Reset has no saved pref; its flag only drives the confirmation box in OnGUI.
		resetEstado = MouseClicaBotao(botaoReset,resetEstado);

	}
	/// <summary>
	/// Only the first touch is examined, because every branch inside the loop returns. With no
	/// touches at all the result is false, not opcao.
	/// </summary>
	public bool TouchBotao(GameObject objeto,bool opcao){

		foreach (Touch touch in Input.touches) {
				if(touch.phase == TouchPhase.Ended ) {
				
					Ray ray =  Camera.main.ScreenPointToRay (touch.position);
					RaycastHit hit = new RaycastHit ();
					
					if (Physics.Raycast(ray, out hit)) {
					
						if(hit.collider.gameObject == objeto){
							
							if(opcao == true){
								objeto.transform.position = new Vector3(objeto.transform.position.x + 0.26f,objeto.transform.position.y,objeto.transform.position.z);
								return false;
							}else {
								
								objeto.transform.position = new Vector3(objeto.transform.position.x - 0.26f,objeto.transform.position.y,objeto.transform.position.z);
								return true;
							}
							
						}
						else return opcao;
					}
					else return opcao;
				}
				else return opcao;
			}
			
			return false;
		

	}
	/// <summary>
	/// Returns the toggled state when this frame's left-click raycast hits objeto's collider. On
	/// any other frame or hit it returns opcao unchanged. Example: opcao false and a click on the
	/// button moves it 0.26 to the left and returns true; a second click moves it back and returns
	/// false.
	/// </summary>
	public bool MouseClicaBotao(GameObject objeto,bool opcao){
		if(Input.GetMouseButtonDown ( 0 )){
		Ray ray =  Camera.main.ScreenPointToRay ( Input.mousePosition );
		RaycastHit hit = new RaycastHit ();
			if (Physics.Raycast(ray, out hit)) 
				if(hit.collider.gameObject == objeto){
					if(opcao == true){
						objeto.transform.position = new Vector3(objeto.transform.position.x + 0.26f,objeto.transform.position.y,objeto.transform.position.z);
						return false;
					}
					else if(opcao == false){
						
						objeto.transform.position = new Vector3(objeto.transform.position.x - 0.26f,objeto.transform.position.y,objeto.transform.position.z);
						return true;
					}
				}

				else return opcao;
			
				else return opcao;
			
		}else return opcao;
		
		
		return false;
	}
	public virtual void Musica(){
		
		musicaEstado = MouseClicaBotao(botaoMusica,musicaEstado);
		// Acts only on a change, so unchanged frames don't rewrite the pref or restart the tracks.
		if(musicaEstadoTemp != musicaEstado){
			if(musicaEstado == true){
				
				PlayerPrefs.SetInt("trilha",1);
				scriptTrilha.somMenu.volume = 1;
				// Turning music on rewinds both tracks to 0 and raises their volume; turning it
				// off only mutes them.
				scriptTrilha.somMenu.time = 0;
				scriptTrilha.somDurante.volume = 1;
				scriptTrilha.somDurante.time = 0;
				musicaEstadoTemp = true;
				
				
			}else{
			PlayerPrefs.SetInt("trilha",0);
			scriptTrilha.somMenu.volume = 0;
			scriptTrilha.somDurante.volume = 0;
				musicaEstadoTemp = false;
			}
		}
		
	}
	
	public virtual void SetMusica() {
	
	// A missing "trilha" key reads as 0, so music starts off when nothing is saved.
	// musicaEstadoTemp is set opposite to musicaEstado, so the first Musica call sees a change and
	// applies the pref and volumes.
	if(PlayerPrefs.GetInt("trilha") == 0 ){
			
			musicaEstado = false;
			musicaEstadoTemp = true;
			botaoMusica.transform.position = new Vector3(botaoMusica.transform.position.x + 0.26f,botaoMusica.transform.position.y,botaoMusica.transform.position.z);
		
		}else{ 
			musicaEstado = true;
			musicaEstadoTemp = false;
		
		}
	}
	
	public virtual void SetControl(){
		
		// With no saved "control" key the state is false, and the button is shifted +0.26 into its
		// off position.
		if(PlayerPrefs.GetInt("control") == 0 ){
		
			controlEstado = false;
			botaoControl.transform.position = new Vector3(botaoControl.transform.position.x + 0.26f,botaoControl.transform.position.y,botaoControl.transform.position.z);
			
		}
		else controlEstado = true;
	}
	
	public virtual void SetReset(){
		// Reset always starts off, so its button always begins at the +0.26 off position.
		botaoReset.transform.position = new Vector3(botaoReset.transform.position.x + 0.26f,botaoReset.transform.position.y,botaoReset.transform.position.z);
	}
	
	public virtual void OnGUI(){
		if(resetEstado == true){

			GUI.skin = exit;
			
			// Sizes scale with screen width. For example, width 800 gives font 40, top padding 72
			// and a 400×400 box centred vertically.
			GUI.skin.box.fontSize = Screen.width / 20;
			GUI.skin.box.padding.top = (int)(Screen.width*.09);
			GUI.skin.box.normal.background = quadrado;
			GUI.Box( new Rect( Screen.width*.25f,  (Screen.height - Screen.width*.5f) / 2, Screen.width*.5f, Screen.width*.5f ), 
			"ALL ADVANCE\nWILL BE LOST" );
			GUI.Label ( new Rect( Screen.width*.3f, (Screen.height - Screen.width*.5f) / 2 +  Screen.width*.25f , Screen.width*.4f,Screen.width * .02f ), "");
		
		
			GUI.skin.button.fontSize = Screen.height/30;
				GUI.skin.button.alignment = TextAnchor.MiddleLeft;
				if(GUI.Button(  new Rect( Screen.width*.33f, (Screen.height - Screen.width*.5f) / 2 + .33f * Screen.width , Screen.width*.12f, Screen.width*.14f ), "Y E S")){
					// Yes wipes every PlayerPrefs key, including the music and control choices,
					// then destroys the soundtrack object and loads scene 0.
					PlayerPrefs.DeleteAll();
					Destroy(trilha);
					Application.LoadLevel(0);
					if(!audio.isPlaying)audio.Play();
				} 
			GUI.skin.button.alignment = TextAnchor.MiddleRight;
				if(GUI.Button( new Rect(Screen.width*.55f, (Screen.height - Screen.width*.5f) / 2 + .33f * Screen.width, Screen.width*.12f, Screen.width*.14f ), "N O")){
					// No closes the box and moves the reset button +0.26, undoing the -0.26 from
					// the click that opened it.
					resetEstado = false;
					botaoReset.transform.position = new Vector3(botaoReset.transform.position.x + 0.26f,botaoReset.transform.position.y,botaoReset.transform.position.z);
					if(!audio.isPlaying)audio.Play();
				}
				
		}
		
	}
	public virtual void Control(){
		// Writes the "control" pref every frame, changed or not. PlayerController reads it to
		// choose between toggle steering and hold steering.
		controlEstado = MouseClicaBotao(botaoControl,controlEstado);
	if(controlEstado) PlayerPrefs.SetInt("control",1);
	else
		PlayerPrefs.SetInt("control",0);
	}
}
