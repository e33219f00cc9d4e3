/*
 * Keeps one music object alive across scene loads and switches its AudioSources by scene index and
 * the "jogando" flag. Scene 1 plays the menu track. Scenes other than 0 and 1 stop that track,
 * replay the level-start cue while the player's firstStart holds, and once play begins switch to
 * the running track plus a one-shot beat.
 */
using System;
using UnityEngine;

[Serializable]
public class SonsTrilha : MonoBehaviour
{
    public GameObject player;
    public AudioSource somMenu;
    public AudioSource somStartLevel;
    public AudioSource somDurante;
    public AudioSource somBatida;
    public bool batida;

    public virtual void Start()
    {
        GameObject.DontDestroyOnLoad(this.transform.gameObject);
        var audios = GetComponents<AudioSource>();
        // Sources are taken by component order from index 1, so the object needs at least five
        // AudioSources.
        somMenu = audios[1];
        somDurante = audios[2];
        somStartLevel = audios[3];
        somBatida = audios[4];
    }

    public virtual void OnLevelWasLoaded()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public virtual void Update()
    {
        if (Application.loadedLevel != 0 && Application.loadedLevel != 1)
        {
            somMenu.Stop();
            if (player.GetComponent<PlayerController>().firstStart && !somStartLevel.isPlaying)
            {
                somStartLevel.time = 0;
                somStartLevel.Play();
                somDurante.Pause();
                // Clearing batida lets the beat play again the next time "jogando" becomes "true".
                batida = false;
            }

            if (PlayerPrefs.GetString("jogando") == "true")
            {
                somStartLevel.Pause();
                if (!somDurante.isPlaying)
                {
                    somDurante.Play();
                }

                if (!batida)
                {
                    somBatida.time = 0;
                    somBatida.Play();
                    batida = true;
                }
            }
        }
        else
        {
            if (Application.loadedLevel == 1)
            {
                somDurante.Pause();
                if (!somMenu.isPlaying)
                {
                    somMenu.Play();
                }
            }
        }
    }
}
