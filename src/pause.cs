/*
 * Handles the pause button and the Escape key. Enabling the component starts play at the easy-mode
 * time scale. The first GUI pass in a playing state disables janelaPause and the player's
 * SituacaoJogando, then shows the button. GoPause undoes that, sets "pause" and plays the pause
 * sound.
 */
using System;
using UnityEngine;

[Serializable]
public class pause : MonoBehaviour
{
    public GUISkin exit;
    public Texture quadrado;
    public Texture bg;
    public bool ligaBotao;
    private bool firstStart = true;
    public GameObject player;
    public PauseMenu janelaPause;
    public AudioSource somPause;

    public virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        var audios = GetComponents<AudioSource>();
        // The first AudioSource on this object is the pause sound, so at least one must be
        // present.
        somPause = audios[0];
    }

    public virtual void OnEnable()
    {
        PlayerPrefs.SetString("jogando", "true");
        if (PlayerPrefs.GetInt("easy") == 0)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0.75f;
        }
    }

    public virtual void OnGUI()
    {
        GUI.skin = exit;
        if (!ligaBotao)
        {
            if (PlayerPrefs.GetString("jogando") == "true" || PlayerPrefs.GetString("jogando") == "start")
            {
                ligaBotao = true;
                janelaPause.enabled = false;
                player.GetComponent<SituacaoJogando>().enabled = false;
            }
        }
        else
        {
            // The button is a square 6% of screen height per side, flush with the bottom edge and
            // 10 pixels from the left.
            if (GUI.Button(new Rect(10, Screen.height - 0.06f * Screen.height, Screen.height * 0.06f, Screen.height * 0.06f), bg))
            {
                GoPause();
            }
        }
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoPause();
        }
    }

    public virtual void GoPause()
    {
        player.GetComponent<SituacaoJogando>().enabled = true;
        janelaPause.enabled = true;
        ligaBotao = false;
        PlayerPrefs.SetString("jogando", "pause");
        if (!somPause.isPlaying)
        {
            somPause.Play();
        }
    }
}
