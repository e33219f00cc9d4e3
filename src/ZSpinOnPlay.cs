/*
 * Once jogando reads true, spins about local Z at velocidade degrees per second, without stopping.
 */
using System;
using UnityEngine;

[Serializable]
public class ZSpinOnPlay : MonoBehaviour
{
	public float velocidade = 10;

	private int ligado;

	public virtual void Update ()
	{
		if(PlayerPrefs.GetString("jogando") == "true")
		{
			ligado = 1;
		}
		transform.Rotate(0,0,velocidade * Time.deltaTime * ligado);		
	}
}
