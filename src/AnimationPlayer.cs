/*
 * Drives the object's default animation clip as a progress track tied to the "jogando" PlayerPrefs
 * flag. Start plays it frozen, Update runs it with growing speed while the flag is "true", and it
 * freezes again on "levelComplete" or "mundoComplete".
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationPlayer : MonoBehaviour
{
    public float velocidade;
    public float aceleracao;
    public float position;

    public virtual void Start()
    {
        animation.Play();
        animation[animation.clip.name].speed = 0;
        if (position != 0)
        {
            // position scales the clip length, so 0.5 on a 4 s clip starts playback at 2 s.
            animation[animation.clip.name].time = (animation[animation.clip.name].length * position);
        }
    }

    public virtual void Update()
    {
        if (PlayerPrefs.GetString("jogando") == "true")
        {
            animation[animation.clip.name].speed = velocidade;
            velocidade = (velocidade + aceleracao * Time.deltaTime);
        }
        else
        {
            if (PlayerPrefs.GetString("jogando") == "levelComplete" || PlayerPrefs.GetString("jogando") == "mundoComplete")
            {
                animation[animation.clip.name].speed = 0;
            }
        }
    }
}
