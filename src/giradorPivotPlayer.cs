/*
 * After Fire1 is first held, turns about local Y by the rpm of the wheel tagged roda times veloY,
 * per frame.
 */
using System;
using UnityEngine;

[Serializable]
public class giradorPivotPlayer : MonoBehaviour
{
	public float veloY;
	private int ligado;
	private float rpm;

	public virtual void Update ()
	{
		rpm = ((WheelCollider)GameObject.FindGameObjectWithTag("roda").GetComponent(typeof(WheelCollider))).rpm;
		if(Input.GetButton("Fire1"))
		{
			ligado = 1;
		}
		transform.Rotate(0, rpm * ligado * veloY, 0);
	}
}
