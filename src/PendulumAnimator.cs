/*
 * While jogando reads true, the pendulo animation speeds up by 0.035 per second, without limit.
 */
using System;
using UnityEngine;

[Serializable]
public class PendulumAnimator : MonoBehaviour
{
	public virtual void Update ()
	{
		if(PlayerPrefs.GetString("jogando") == "true")
		{
			animation["pendulo"].speed = animation["pendulo"].speed + 0.035f * Time.deltaTime;
		}
	}
}
