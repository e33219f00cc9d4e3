/*
 * After Fire1 is first held, the object moves down at velocidade units per second for good.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonMoveDown : MonoBehaviour
{
	public float velocidade = 10;

	private int andando;

	public virtual void Update ()
	{
		if(Input.GetButton("Fire1"))
		{
			andando = 1;
		}
		transform.Translate(0,velocidade * Time.deltaTime * andando * -1,0);
	}
}
