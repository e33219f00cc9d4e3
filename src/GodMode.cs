/*
 * Each frame, keys 6, 7, 8, 9 and 0 toggle whether levels 1 to 5 of the saved current world are
 * marked completo.
 */
using System;
using UnityEngine;

[Serializable]
public class GodMode : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		ChaveMestre("6","1");
		ChaveMestre("7","2");
		ChaveMestre("8","3");
		ChaveMestre("9","4");
		ChaveMestre("0","5");
	}

	public virtual void ChaveMestre (string tecla, string fase)
	{
		if(Input.GetKeyDown(tecla))
		{
			// With Mundo 2 and fase 3 the key is M2L3; any value but completo, unset included,
			// becomes completo.
			if(PlayerPrefs.GetString("M" + PlayerPrefs.GetInt("Mundo") + "L" + fase) != "completo")
			{
				PlayerPrefs.SetString("M" + PlayerPrefs.GetInt("Mundo") + "L" + fase,"completo");
			}
			else
			{
				PlayerPrefs.SetString("M" + PlayerPrefs.GetInt("Mundo") + "L" + fase,string.Empty);
			}
		}
	}
}
