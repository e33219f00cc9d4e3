/*
 * Spins the object about its local y axis at velocidade degrees per second while "jogando" is
 * "true".
 */
using System;
using UnityEngine;

[Serializable]
public class Spinner : MonoBehaviour
{
    public float velocidade = 10;

    public virtual void Update()
    {
        if (PlayerPrefs.GetString("jogando") == "true")
        {
            transform.Rotate(0, velocidade * Time.deltaTime, 0);
        }
    }
}
