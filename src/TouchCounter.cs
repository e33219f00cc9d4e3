/*
 * Counts "Fire1" presses, at most one per frame, and draws the running count at the screen's
 * top-left corner.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchCounter : MonoBehaviour
{
    public int touchCount;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            touchCount++;
        }
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(0, 0, Screen.height * 0.1f, Screen.height * 0.1f), touchCount.ToString());
    }
}
