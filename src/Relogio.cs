/*
 * Runs a level's countdown clock. Once "jogando" reads "true", Update lowers tempo from 30 and
 * turns this object at a matching rate. At zero, Final marks the level complete, records world
 * completion and brakes the wheel.
 */
using UnityEngine;

[System.Serializable]
public class Relogio : MonoBehaviour {
	
	public float tempo = 30;
	/// <summary>
	/// Multiplier for time and rotation: 0 until play starts, then 1 for the rest of the scene.
	/// </summary>
	int andando;
	GameObject player;
	bool acabou;
	public Texture quadrado;
	float i;
	public GameObject gradiente;
	public GameObject roda;
	public SonsTrilha script;
	

	
	
	public virtual void Start () {
		player = GameObject.FindWithTag("Player");
		roda = GameObject.FindWithTag("roda");
		script = (SonsTrilha)GameObject.FindGameObjectWithTag("trilha").GetComponent(typeof(SonsTrilha));
		
		if (PlayerPrefs.GetInt("trilha") == 1){
			script.somDurante.volume = 1;}
		


	
	
	}
	
	
	public virtual void Update () {
		
		if (PlayerPrefs.GetString("jogando") == "true")
		 	andando = 1;
		if(tempo > 0){
			if (Application.loadedLevelName == "M1L1"){
				// At 12 degrees per second over 30 seconds the clock makes one full turn; M1L1
				// doubles both rates, so the turn takes 15 seconds.
				tempo -= 2 * Time.deltaTime * andando;
				transform.Rotate(0,0,-24 * Time.deltaTime * andando);}
			else{
				tempo -= 1 * Time.deltaTime * andando;
				transform.Rotate(0,0,-12 * Time.deltaTime * andando);}
				
			if (tempo > 2 && tempo < 3 && audio.isPlaying == false)
				audio.Play();	
		}
		else{
		tempo = 0;
		Final();}
		
		// The offset grows with elapsed time, reaching 30*0.017 = 0.51 at zero.
		if (tempo < 29.5f)
		gradiente.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, (30 - tempo) * 0.017f));
		
		
	}
	
		
	
	public virtual void Final () {
		if(PlayerPrefs.GetString("jogando") == "true"){
		PlayerPrefs.SetString(Application.loadedLevelName, "completo");

			SituacaoMundos();
		((WheelCollider)roda.GetComponent(typeof(WheelCollider))).brakeTorque = 1000;
		}
	}
	
	public virtual void SituacaoMundos () {
		
		// All five levels must read "completo" and "Mundo{m}Sit" be 0; setting it to 1 means
		// MundoConquistado rises once per world.
		if(PlayerPrefs.GetString("M" + PlayerPrefs.GetInt("Mundo") + "L1") == "completo")
		if(PlayerPrefs.GetString("M" + PlayerPrefs.GetInt("Mundo") + "L2") == "completo")
		if(PlayerPrefs.GetString("M" + PlayerPrefs.GetInt("Mundo") + "L3") == "completo")
		if(PlayerPrefs.GetString("M" + PlayerPrefs.GetInt("Mundo") + "L4") == "completo")
		if(PlayerPrefs.GetString("M" + PlayerPrefs.GetInt("Mundo") + "L5") == "completo")
		if(PlayerPrefs.GetInt("Mundo" + PlayerPrefs.GetInt("Mundo") + "Sit") == 0){
			
			PlayerPrefs.SetInt("MundoConquistado", PlayerPrefs.GetInt("MundoConquistado") + 1);
			
			PlayerPrefs.SetString("jogando", "mundoComplete");
			PlayerPrefs.SetInt("Mundo" + PlayerPrefs.GetInt("Mundo") + "Sit", 1);
			return;
		}
		PlayerPrefs.SetString("jogando", "levelComplete");
			
	}
	
	/// <summary>
	/// Must run inside OnGUI.
	/// </summary>
	public virtual void GodMode () {
		
		if (GUI.Button(new Rect(0, 0, (Screen.height * 0.06f), (Screen.height * 0.06f)), ""))
				{
					tempo = 0;
					Final();
				}
		
				
	}
}
