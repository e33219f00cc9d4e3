/*
 * Once jogando reads true, rotates about local axes at veloX, veloY and veloZ degrees per second;
 * each frame every speed gains its acelera value times deltaTime plus its cos value times the
 * cosine of active seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class giradorUniversal : MonoBehaviour
{
	public float veloX;
	public float veloY;
	public float veloZ;
	public float aceleraX;
	public float aceleraY;
	public float aceleraZ;
	public float cosX;
	public float cosY;
	public float cosZ;

	private int ligado;

	private float timer;//variavel para sen e cos

	public virtual void Update ()
	{
		Timer();
		
		veloX = veloX + aceleraX * Time.deltaTime * ligado + cosX * Mathf.Cos(timer) * ligado;
		veloY = veloY + aceleraY * Time.deltaTime * ligado + cosY * Mathf.Cos(timer) * ligado;
		veloZ = veloZ + aceleraZ * Time.deltaTime * ligado + cosZ * Mathf.Cos(timer) * ligado;
		
		// Checked after the speed update, so speeds begin changing one frame after activation.
		if(ligado == 0 && PlayerPrefs.GetString("jogando") == "true")
		{
			ligado = 1;
		}
				
		transform.Rotate(veloX * ligado * Time.deltaTime, veloY * ligado * Time.deltaTime, veloZ * ligado * Time.deltaTime);		
	}
	
	//timer
	public virtual void Timer ()
	{
		timer += Time.deltaTime * ligado;
	}
}
