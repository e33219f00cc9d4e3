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

    /// <summary>
    /// Zoom and height grow by wheel rpm each frame, using the rpm read last frame, because the
    /// read happens after the adjustment.
    /// </summary>
    public virtual void Tudo()
    {
        distance = (distance + rpm * fatorDistanciaRpm * Time.deltaTime);
        height = (height + rpm * fatorAlturaRpm * Time.deltaTime);
        // Throws if no object is tagged "roda" or it has no WheelCollider, even when target is
        // unset.
        rpm = GameObject.FindGameObjectWithTag("roda").GetComponent<WheelCollider>().rpm;
        if (!target)
        {
            return;
        }

        var _local_wantedRotationAngle = target.eulerAngles.y;
        var _local_wantedHeight = target.position.y + height;
        var _local_currentRotationAngle = transform.eulerAngles.y;
        var _local_currentHeight = transform.position.y;
        // Only yaw and height are damped; the position snaps to the target and then backs off by
        // distance along the damped yaw.
        _local_currentRotationAngle = Mathf.LerpAngle(_local_currentRotationAngle, _local_wantedRotationAngle, rotationDamping * Time.deltaTime);
        _local_currentHeight = Mathf.Lerp(_local_currentHeight, _local_wantedHeight, heightDamping * Time.deltaTime);
        var _local_currentRotation = Quaternion.Euler(0.0f, _local_currentRotationAngle, 0.0f);
        transform.position = target.position;
        // Example: distance 10 with yaw 0 puts the camera 10 units behind the target on -Z.
        transform.position = (transform.position - (_local_currentRotation * Vector3.forward * distance));
        var newPosition = transform.position;
        newPosition.y = _local_currentHeight;
        transform.position = newPosition;
        transform.LookAt(target);
    }
}
