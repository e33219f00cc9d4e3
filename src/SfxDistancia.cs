/*
 * Plays the clip from distance to referencial, only after the first Fire1 press.
 */
using UnityEngine;

[System.Serializable]
public class SfxDistancia : MonoBehaviour {
	
	public GameObject referencial;
	public float distanciaMin;
	public float distanciaMax;
	public bool encostou;
	public float distancia;
	public bool absolutoMode;
	public bool startou;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		
		
		distancia = Vector3.Distance(transform.position , referencial.transform.position);
		
		if(startou == true){
		
				
			// In normal mode, coming within distanciaMin arms encostou, and moving past
			// distanciaMax disarms it and plays once. absolutoMode plays whenever within
			// distanciaMin.
			if(encostou == false)
			{
				if(distancia < distanciaMin){
					if(absolutoMode){
						if (audio.isPlaying == false)
							audio.Play();}
					else
						encostou = true;
				}
				
					
			}
			else
			{
				if(distancia > distanciaMax)
				{
					encostou = false;
					if (audio.isPlaying == false)
						audio.Play();
				}
			
			}
		}
		else 	{	if(Input.GetButton("Fire1") == true)
			startou = true;}
	}
}
