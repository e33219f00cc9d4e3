/*
 * Runs the tutorial as a step counter, etapa, that each "Fire1" press raises up to 3. Step 0 fades
 * in the forward hint under state "start", step 1 freezes time for the backward hint, and step 2
 * resumes play. From step 3, a Relogio tempo between 14.8 and 15 slows time to 0.1 and shows the
 * clock hint. Below 14.8 time stops until a press sets relogioOff. DirectionIndicator waits for
 * etapa 3 to end its intro.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialInstru : MonoBehaviour
{
    public GameObject player;
    public GUISkin tutorialEstilo;
    public GUISkin tutorialBorda;
    public GUISkin tutorialBordaBranca;
    public GameObject relogioPonteiro;
    public GUISkin boxRelogio;
    public int etapa;
    public GameObject flechas;
    public GameObject relogio;
    public Relogio scriptPonteiro;
    public bool relogioOff;
    public float alpha;
    public float timeInicio;

    public virtual void Start()
    {
        flechas.SetActive(true);
        player = GameObject.FindGameObjectWithTag("Player");
        var boloLogico = player.GetComponent<PlayerController>();
        scriptPonteiro = relogioPonteiro.GetComponent<Relogio>();
        // Starts the player at torque 5, which DirectionIndicator raises after the tutorial.
        boloLogico.torque = 5;
    }

    public virtual void Update()
    {
        // Each press zeroes alpha and records the real time that AlphaClock measures from.
        if (Input.GetButtonDown("Fire1") && etapa < 3)
        {
            alpha = 0;
            etapa++;
            timeInicio = Time.realtimeSinceStartup;
        }
    }

    public virtual void OnGUI()
    {
        if (!relogioOff)
        {
            if (etapa == 0)
            {
                AlphaClock(0.1f);
                GUI.color = new Color(1, 1, 1, alpha);
                PlayerPrefs.SetString("jogando", "start");
                Recadao("Hold to go\nforward", Screen.height * 0.65f, Screen.height / 4);
                Recadao("HOW TO PLAY", Screen.height * 0.1f, Screen.height / 8);
                Bordas();
                // A viewport starting at y 1 leaves the clock camera no visible area until step 3
                // lowers it.
                relogio.camera.rect = new Rect(0.7f, 1, 0.25f, 0.2f);
            }
            else
            {
                if (etapa == 1)
                {
                    // A time scale of 0 also freezes Time.deltaTime, which is why the fade
                    // measures real time.
                    Time.timeScale = 0;
                    // At 0.2 instead of 0.1, this hint fades in over 5 s rather than 10.
                    AlphaClock(0.2f);
                    GUI.color = new Color(1, 1, 1, alpha);
                    PlayerPrefs.SetString("jogando", "pause");
                    Recadao("Release to go\nbackward", Screen.height * 0.65f, Screen.height / 4);
                    Recadao("HOW TO PLAY", Screen.height * 0.1f, Screen.height / 8);
                    Bordas();
                }
                else
                {
                    if (etapa == 2)
                    {
                        Time.timeScale = 1;
                        PlayerPrefs.SetString("jogando", "true");
                    }
                    else
                    {
                        if (etapa > 2 && scriptPonteiro.tempo < 15 && scriptPonteiro.tempo > 14.8f)
                        {
                            Time.timeScale = 0.1f;
                            RecadaoRelogio("Try to remain\n upright until\nthe time rans out", Screen.height * 0.5f - Screen.width * 0.5f);
                            BordasRelogio();
                            // The yMin check makes this run once; lowering the bottom edge to 0.85
                            // shows the clock in the top strip.
                            if (relogio.camera.rect.yMin == 1)
                            {
                                var cameraRect = relogio.camera.rect;
                                cameraRect.yMin = 0.85f;
                                relogio.camera.rect = cameraRect;
                            }
                        }
                        else
                        {
                            if (etapa > 2 && scriptPonteiro.tempo < 14.8f)
                            {
                                RecadaoRelogio("Try to remain\n upright until\nthe time rans out", Screen.height * 0.5f - Screen.width * 0.5f);
                                BordasRelogio();
                                Time.timeScale = 0;
                                // After this press, the outer else keeps time at 1 on every GUI
                                // call.
                                if (!relogioOff && Input.GetButtonDown("Fire1"))
                                {
                                    relogioOff = true;
                                    Time.timeScale = 1;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public virtual void Recadao(string texto, float posicaoY, float alturaY)
    {
        GUI.skin = tutorialEstilo;
        GUI.skin.box.fontSize = Screen.width / 15;
        // The box spans the middle 80% of the width; a 720-pixel-wide screen gets 48-point text.
        GUI.Box(new Rect(Screen.width * 0.1f, posicaoY, Screen.width * 0.8f, alturaY), texto);
    }

    public virtual void RecadaoRelogio(string texto, float posicaoY)
    {
        GUI.skin = boxRelogio;
        GUI.skin.box.fontSize = Screen.height / 25;
        // Negative bottom padding lets text run below the box: -180 pixels on a 720-wide screen.
        GUI.skin.box.padding.bottom = -1 * (int)(Screen.width * 0.25f);
        GUI.Box(new Rect(Screen.width * 0.1f, posicaoY, Screen.width * 0.8f, Screen.width * 0.8f), texto);
    }

    public virtual void Bordas()
    {
        GUI.skin = tutorialBorda;
        // Screen.height / 250 is integer division, so on a 1280-pixel-high screen each of the four
        // border lines is 5 pixels thick.
        GUI.Box(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height / 250), String.Empty);
        GUI.Box(new Rect(Screen.width * 0.1f, Screen.height * 0.9f, Screen.width * 0.8f, Screen.height / 250), String.Empty);
        GUI.Box(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.height / 250, Screen.height * 0.8f), String.Empty);
        GUI.Box(new Rect(Screen.width * 0.9f, Screen.height * 0.1f, Screen.height / 250, Screen.height * 0.8f), String.Empty);
    }

    public virtual void BordasRelogio()
    {
        GUI.skin = tutorialBordaBranca;
        GUI.Box(new Rect(Screen.width * 0.15f, Screen.height * 0.5f - Screen.width * 0.2f, Screen.width * 0.7f, Screen.height / 250), String.Empty);
        GUI.Box(new Rect(Screen.width * 0.15f, Screen.height * 0.5f + Screen.width * 0.25f, Screen.width * 0.7f, Screen.height / 250), String.Empty);
        GUI.Box(new Rect(Screen.width * 0.15f, Screen.height * 0.5f - Screen.width * 0.2f, Screen.height / 250, Screen.width * 0.45f), String.Empty);
        GUI.Box(new Rect(Screen.width * 0.85f, Screen.height * 0.5f - Screen.width * 0.2f, Screen.height / 250, Screen.width * 0.45f + Screen.height / 250), String.Empty);
    }

    /// <summary>
    /// Sets alpha to velo times real seconds since the last tap; for example, 0.1 after 2 s gives
    /// 0.2.
    /// </summary>
    public virtual void AlphaClock(float velo)
    {
        // Once alpha reaches 1 it stays there until the next press zeroes it.
        if (alpha < 1)
        {
            alpha = Mathf.Clamp01(velo * (Time.realtimeSinceStartup - timeInicio));
        }
    }
}
