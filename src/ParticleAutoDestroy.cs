/*
 * Destroys its game object once its particle system has finished and has no particles left.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleAutoDestroy : MonoBehaviour
{
	//destroi particula
	public virtual void Update ()
	{
		if(!particleSystem.IsAlive())
		{
			UnityEngine.Object.Destroy(gameObject);
		}		
	}
}
