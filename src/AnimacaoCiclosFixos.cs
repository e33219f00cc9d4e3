/*
 * After the first Fire1 press, this plays the default clip once ElapsedTime passes tempoDisparo,
 * then replays it each time tempoCiclo more seconds pass. With 2 and 5, it plays about 2, 7 and 12
 * seconds after the press.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AnimacaoCiclosFixos : MonoBehaviour {
	public float velocidade;
	public float tempoCiclo;
	public float tempoDisparo;
	public float ElapsedTime;
	private bool comecou;
	private bool disparo;

	// Use this for initialization
	public virtual void  Start (){
		animation[animation.clip.name].speed=velocidade;
	}

	// Update is called once per frame
	public virtual void  Update (){
		if(comecou){
			ElapsedTime += 1*Time.deltaTime;
			if(disparo){
				if(ElapsedTime>tempoCiclo){	
					animation.Play();
					ElapsedTime=0;
				}
			}
			else{
				if(ElapsedTime>tempoDisparo){
					ElapsedTime=0;
					disparo=true;
					animation.Play();
				}
			}
		}

		if (Input.GetButton ("Fire1")==true && comecou==false) {
			comecou=true;
		}
	}

}
