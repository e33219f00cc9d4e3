/*
 * While "jogando" is "true", turns and raises the object in proportion to the rpm of the
 * WheelCollider tagged "roda", scaled per second by fatorRotacao and fatorVertical.
 */
using System;
using UnityEngine;

[Serializable]
public class TargetFollowObject : MonoBehaviour
{
    public float fatorRotacao;
    public float fatorVertical;
    public float rpm;

    public virtual void Update()
    {
        if (PlayerPrefs.GetString("jogando") == "true")
        {
            rpm = GameObject.FindGameObjectWithTag("roda").GetComponent<WheelCollider>().rpm;
            transform.Rotate(0, fatorRotacao * rpm * Time.deltaTime, 0);
            transform.Translate(0, fatorVertical * rpm * Time.deltaTime, 0);
        }
    }
}
