/*
 * Adds ventoFavor per second to the wheel's motorTorque every frame, so the push keeps
 * accumulating.
 */
using System;
using UnityEngine;

[Serializable]
public class Vento : MonoBehaviour
{
    public WheelCollider roda;
    public float ventoFavor;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        roda.motorTorque = (roda.motorTorque + ventoFavor * Time.deltaTime);
    }
}
