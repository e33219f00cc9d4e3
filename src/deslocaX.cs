/*
 * Once jogando reads true, moves along the object's own X axis at velocidade units per second,
 * without stopping.
 */
using System;
using UnityEngine;

[Serializable]
public class deslocaX : MonoBehaviour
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
		transform.Translate(velocidade * Time.deltaTime * andando,0,0,Space.Self);		
	}
}
