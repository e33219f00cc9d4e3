/*
 * Runs an iris effect on diafragma's "Abre" clip, with fechando as a three-state switch. At 0 the
 * clip plays forward at velocidade, and the object is hidden once the clip passes its length. At 1
 * it waits for "gameOver" or "passaLevel". At 2 the clip replays backward from its end.
 */
using System;
using UnityEngine;

[Serializable]
public class ApertureAnimator : MonoBehaviour
{
    public float velocidade;
    public int fechando;
    public AnimationClip animacao;
    public GameObject diafragma;

    private float timerFecha;

    public virtual void Start()
    {
        diafragma.animation["Abre"].speed = velocidade;
        diafragma.animation.Play();
    }

    public virtual void Update()
    {
        if (fechando == 0)
        {
            if (diafragma.animation["Abre"].time > diafragma.animation["Abre"].length)
            {
                fechando = 1;
                diafragma.active = false;
            }
        }
        else
        {
            if (fechando == 1)
            {
                if (PlayerPrefs.GetString("jogando") == "gameOver" || PlayerPrefs.GetString("jogando") == "passaLevel")
                {
                    // timerFecha is never reset, so the 0.6 s is total time spent in those two
                    // states.
                    timerFecha += Time.deltaTime;
                    if (timerFecha > 0.6f)
                    {
                        fechando = 2;
                        diafragma.active = true;
                        diafragma.animation["Abre"].speed = -1.5f;
                        diafragma.animation["Abre"].time = diafragma.animation["Abre"].length;
                        diafragma.animation.Play("Abre");
                    }
                }
            }
        }
    }
}
