/*
 * Spins the object about its local X axis at velocidade degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class XSpinConstant : MonoBehaviour
{
	public float velocidade;	
		
	public virtual void Update ()
	{
		transform.Rotate(velocidade * Time.deltaTime,0,0);
	}
}
