/*
 * Draws a photo button near the bottom of the screen and saves a screenshot when it is pressed.
 * Start also looks up the player, its PlayerController and, when trilha is 1, the soundtrack
 * script, and it stops the unicycle sound.
 */
using UnityEngine;

[System.Serializable]
public class PhotoWindow : MonoBehaviour {
	
	public GUISkin exit;
	public Texture quadrado;
	public bool ligaJanela;
	private bool firstStart;
	public GameObject player;

	public SonsTrilha script;

	public PlayerController scriptControlador;

	private bool photo;
	public Texture2D photoIcon;

	public PhotoWindow()
	{
		firstStart = true;
	}
	
	//QUANDO Liga
	public virtual void Start(){
		
		player = GameObject.FindGameObjectWithTag("Player");
		if(PlayerPrefs.GetInt("trilha") == 1)
			script =(SonsTrilha) GameObject.FindGameObjectWithTag("trilha").GetComponent(typeof(SonsTrilha));
		scriptControlador = (PlayerController)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerController));
		((PlayerController)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerController))).somMonociclo.Stop();
	}

	//RODANDO!
	public virtual void Update(){
		this.ScreenShot ();
	}

	public virtual void OnGUI(){
		
		GUI.skin = exit;
		GUI.skin.box.fontSize = Screen.width/10;
		GUI.skin.box.padding.top = (int)((Screen.width*0.09f));
		GUI.skin.box.normal.background = (Texture2D)quadrado;
		// photo is set when the button reports a click and is cleared by ScreenShot once the save
		// has started.
		if(GUI.Button(new Rect(Screen.width*0.25f, Screen.height*0.8f, Screen.width*0.5f, Screen.width*0.2f), photoIcon))
		{
			photo = true;
		} 
	}

	public virtual void ScreenShot()
	{
		if(photo)
		{
			// Running from Update keeps the coroutine and sound outside the GUI pass. The sound
			// does not restart while it is already playing.
			StartCoroutine(ScreenshotManager.Save("Bamba", "BambaCapture", true));
			if(!audio.isPlaying)
				audio.Play();
			photo = false;
		}
	}
	
}
