/*
 * Orients a wheel mesh from rodaCollider's rotation, steer angle and an accumulated spin angle.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelVisual : MonoBehaviour
{
    public WheelCollider rodaCollider;
    private float rotacao;

    public virtual void Update()
    {
        transform.rotation = rodaCollider.transform.rotation * Quaternion.Euler(rotacao, rodaCollider.steerAngle, 0);
        // rpm times 6 gives degrees per second: 60 rpm adds 360° each second.
        rotacao = (rotacao + rodaCollider.rpm * 6 * Time.deltaTime);
    }
}
