/*
 * Maps the "jogando" PlayerPrefs flag to Time.timeScale every frame. The states "true", "start"
 * and "firstStart" run at 1, or at 0.75 in easy mode. "levelComplete" and "mundoComplete" slow
 * time to 0.1, and "pause" stops it at 0. The pause component switches this component on and off,
 * so the mapping applies only while it is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class SituacaoJogando : MonoBehaviour
{
    public float elapsedTime;

    public virtual void Update()
    {
        SituationCheck();
    }

    public virtual void SituationCheck()
    {
        if (PlayerPrefs.GetString("jogando") == "true")
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so easy mode stays off until a
            // nonzero value is stored.
            if (PlayerPrefs.GetInt("easy") == 0)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0.75f;
            }
        }
        else
        {
            if (PlayerPrefs.GetString("jogando") == "start")
            {
                if (PlayerPrefs.GetInt("easy") == 0)
                {
                    Time.timeScale = 1;
                }
                else
                {
                    Time.timeScale = 0.75f;
                }
            }
            else
            {
                if (PlayerPrefs.GetString("jogando") == "firstStart")
                {
                    if (PlayerPrefs.GetInt("easy") == 0)
                    {
                        Time.timeScale = 1;
                    }
                    else
                    {
                        Time.timeScale = 0.75f;
                    }
                }
                else
                {
                    // Under "gameOver", or any unlisted value, no branch assigns the scale, so the
                    // last one set stays in force.
                    if (PlayerPrefs.GetString("jogando") != "gameOver")
                    {
                        if (PlayerPrefs.GetString("jogando") == "levelComplete")
                        {
                            Time.timeScale = 0.1f;
                        }
                        else
                        {
                            if (PlayerPrefs.GetString("jogando") == "mundoComplete")
                            {
                                Time.timeScale = 0.1f;
                            }
                            else
                            {
                                if (PlayerPrefs.GetString("jogando") == "pause")
                                {
                                    Time.timeScale = 0;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
