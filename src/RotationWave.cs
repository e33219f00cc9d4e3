using UnityEngine;

[System.Serializable]
public class RotationWave : MonoBehaviour {
	
	public float velocidade;
	public float amplitude;
	public float deslocamento;
	public float fase;
	private int ligado;
	private float timer;
	
	public float aceleracao;
	
	public RotationWave()
	{
		velocidade = 1;
	}
	
	//Rodando!
	public virtual void Update(){
		
		// Play start latches ligado to 1; timer and speed advance unless the game is paused.
		if(PlayerPrefs.GetString("jogando") == "true")
			ligado = 1;

		if(PlayerPrefs.GetString("jogando") != "pause")
			{
		
		timer = timer + Time.deltaTime*ligado;

		velocidade = velocidade + (aceleracao*ligado)*Time.deltaTime*0.001f;
		// Rotate is relative, so the cosine here is an angular step per frame, not an absolute
		// angle.
		transform.Rotate(0,0,Mathf.Cos((timer + fase) * velocidade) * amplitude * ligado);

		}
	}
	
}
