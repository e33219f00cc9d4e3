/*
 * After Fire1 is first held, spins about local Y at velocidade degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class YSpinOnFire : MonoBehaviour
{
	public float velocidade = 10;

	private int ligado;

	public virtual void Update ()
	{
		if(Input.GetButton("Fire1"))
		{
			ligado = 1;
		}
		transform.Rotate(0,velocidade * Time.deltaTime * ligado,0);		
	}
}
