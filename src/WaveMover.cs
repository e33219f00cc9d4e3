/*
 * Moves the object on z as cos((timer + fase) * velocidade) * amplitude + deslocamento. With
 * amplitude 2 and deslocamento 5, z stays between 3 and 7.
 */
using UnityEngine;

[System.Serializable]
public class WaveMover : MonoBehaviour {
	
	public float velocidade;
	public float amplitude;
	public float deslocamento;
	public float fase;
	private int ligado;
	private float timer;

	public float aceleracao;

	public WaveMover()
	{
		velocidade = 1;
	}

	//Comecando!
	public virtual void Start(){
		
	}
	
	
	//Rodando!
	public virtual void Update(){

		// While ligado is 0, timer and velocidade are frozen but z is still written.
		if(ligado == 0 && PlayerPrefs.GetString("jogando") == "true")
			ligado = 1;

		timer = timer + Time.deltaTime*ligado;
		velocidade = velocidade + (aceleracao*ligado)*Time.deltaTime*0.001f;
		Vector3 position = transform.position;
		position.z = Mathf.Cos((timer + fase) * velocidade) * amplitude + deslocamento;	
		transform.position = position;	

	}
	
}
