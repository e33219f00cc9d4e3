/*
 * Shows starthere only while the "M1L1k" preference is missing or 0, and hides it otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class StartHere : MonoBehaviour
{
    public GameObject starthere;

    public virtual void Start()
    {
        if (PlayerPrefs.GetInt("M1L1k") == 0)
        {
            starthere.SetActive(true);
        }
        else
        {
            starthere.SetActive(false);
        }
    }
}
