using System;
using UnityEngine;

/// <summary>
/// Counts presses of "Fire1" and draws the count in the top-left corner.
/// </summary>
[Serializable]
public class TouchCounter : MonoBehaviour
{
    public int touchCount;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        var verdade = true;
        if (Input.GetButtonDown("Fire1") == verdade)
        {
            touchCount++;
        }
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(0, 0, Screen.height * 0.1f, Screen.height * 0.1f), touchCount.ToString());
    }
}
