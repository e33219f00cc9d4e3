/*
 * Moves the object along its local x axis at velocidade units per second while "jogando" is
 * "true".
 */
using System;
using UnityEngine;

[Serializable]
public class ForwardMover : MonoBehaviour
{
    public float velocidade = 10;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (PlayerPrefs.GetString("jogando") == "true")
        {
            transform.Translate(velocidade * Time.deltaTime, 0, 0);
        }
    }
}
