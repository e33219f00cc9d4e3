/*
 * Places the camera behind target, easing its yaw and height toward the target's. Distance and
 * height grow with the rpm of the WheelCollider tagged "roda", so the view pulls back as the wheel
 * spins faster. Tudo runs from both Awake and Update.
 */
using System;
using UnityEngine;

[Serializable]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float fatorDistanciaRpm;
    public float fatorAlturaRpm;

    public float height = 5.0f;

    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    private float rpm;

    public virtual void Awake()
    {
        Tudo();
    }

    public virtual void Update()
    {
        Tudo();
    }

    public virtual void Tudo()
    {
        // These use the rpm stored by the previous call, since rpm is read afterwards; on the
        // Awake call rpm is still 0, so nothing grows.
        distance = (distance + rpm * fatorDistanciaRpm * Time.deltaTime);
        height = (height + rpm * fatorAlturaRpm * Time.deltaTime);
        rpm = GameObject.FindGameObjectWithTag("roda").GetComponent<WheelCollider>().rpm;
        if (!target)
        {
            return;
        }

        var wantedRotationAngle = target.eulerAngles.y;
        var wantedHeight = target.position.y + height;
        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        var currentRotation = Quaternion.Euler(0.0f, currentRotationAngle, 0.0f);
        transform.position = target.position;
        // The camera sits at the target minus distance along the damped yaw's forward direction;
        // distance 10 at yaw 0 puts it 10 units back on world z before its height is replaced.
        transform.position = (transform.position - (currentRotation * Vector3.forward * distance));
        var newPosition = transform.position;
        newPosition.y = currentHeight;
        transform.position = newPosition;
        transform.LookAt(target);
    }
}
