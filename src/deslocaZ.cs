/*
 * Once jogando reads true, moves along the object's own Z axis at velocidade units per second,
 * without stopping.
 */
using System;
using UnityEngine;

[Serializable]
public class deslocaZ : MonoBehaviour
{
	public float velocidade = 10;

	private int andando;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		if(PlayerPrefs.GetString("jogando") == "true")
		{
			andando = 1;
		}
		transform.Translate(0,0,velocidade * Time.deltaTime * andando,Space.Self);		
	}
}
