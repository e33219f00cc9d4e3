/*
 * Moves the object along z and x on cosine waves. Both axes share amplitude, deslocamento, fase
 * and timer but have separate speeds. Each speed grows by its acceleration times 0.001 per second
 * once jogando reads true.
 */
using UnityEngine;

[System.Serializable]
public class WaveMover2D : MonoBehaviour {
	
	public float velocidadeX;
	public float velocidadeZ;
	public float amplitude;
	public float deslocamento;
	public float fase;
	private int ligado;
	private float timer;
	
	public float aceleracaoX;
	public float aceleracaoZ;

	public WaveMover2D()
	{
		velocidadeX = 1;
		velocidadeZ = 1;
	}


	//Comecando!
	public virtual void Start(){

	}


	//Rodando!
	public virtual void Update(){

		if(PlayerPrefs.GetString("jogando") == "true")
			ligado = 1;

		timer = timer + Time.deltaTime*ligado;


		velocidadeX = velocidadeX + (aceleracaoX*ligado)*Time.deltaTime*0.001f;
		velocidadeZ = velocidadeZ + (aceleracaoZ*ligado)*Time.deltaTime*0.001f;
		Vector3 position = transform.position;
		position.z = Mathf.Cos((timer + fase) * velocidadeZ) * amplitude + deslocamento;	
		transform.position = position;

		// Each axis is written back separately. Re-reading the position keeps the new z when x is
		// written.
		position = transform.position;
		position.x = Mathf.Cos((timer + fase) * velocidadeX) * amplitude + deslocamento;	
		transform.position = position;

	}

}
