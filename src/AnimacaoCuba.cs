/*
 * Starts PendeCuba mid-clip; while "jogando" is "true" its speed is roda.rpm times 0.02 (100 rpm
 * gives 2), else 0.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AnimacaoCuba : MonoBehaviour {
	public WheelCollider roda;

	public virtual void  Start (){
		animation.Play();
		animation["PendeCuba"].time = animation["PendeCuba"].length/2;
	}

	public virtual void  Update (){
		if(PlayerPrefs.GetString("jogando")=="true")
			animation["PendeCuba"].speed = roda.rpm*0.02f;
		else
			animation["PendeCuba"].speed = 0;
	}
}
