/*
 * Shows a level intro card for about two seconds when a scene is entered fresh, meaning its name
 * differs from the "levelatual" preference. The card shows two characters cut from the scene name.
 * After 2 s, firstStart is cleared here and on this object's PlayerController.
 */
using System;
using UnityEngine;

[Serializable]
public class StartGUI : MonoBehaviour
{
    public bool firstStart;
    public GUISkin exitEstilo;
    public Texture quadrado;

    private string recadao1;
    private string recadao2;

    private float timerRecadao = 0;

    public virtual void Start()
    {
        if (Application.loadedLevelName == PlayerPrefs.GetString("levelatual"))
        {
            firstStart = false;
        }
        else
        {
            firstStart = true;
        }

        // Names need at least four characters; for a name like "M2L3" the first text is "3" and
        // the second "2".
        recadao1 = Application.loadedLevelName.Substring(3, 1);
        recadao2 = Application.loadedLevelName.Substring(1, 1);
    }

    public virtual void OnGUI()
    {
        if (firstStart)
        {
            // OnGUI may run several times a frame, so the timer advances in the repaint pass only.
            if (Event.current.type == EventType.Repaint)
                timerRecadao = (timerRecadao + 1 * Time.deltaTime);
            // For "M1L1" no card is drawn, but the timer and the PlayerController handoff still
            // run.
            if (Application.loadedLevelName != "M1L1")
            {
                Recadao(recadao1, recadao2);
            }

            if (timerRecadao > 2)
            {
                timerRecadao = 0;
                firstStart = false;
                GetComponent<PlayerController>().firstStart = false;
            }
        }
    }

    public virtual void Recadao(string fase, string mundo)
    {
        GUI.skin = exitEstilo;
        GUI.skin.box.normal.background = ((Texture2D)quadrado);
        // The first box draws quadrado as a centred square half the screen width wide. The next
        // two reuse that rect without a background and change the top padding to stack the two
        // texts.
        GUI.Box(new Rect(Screen.width * 0.25f, (Screen.height - Screen.width * 0.5f) / 2, Screen.width * 0.5f, Screen.width * 0.5f), String.Empty);
        GUI.skin.box.fontSize = Screen.width / 8;
        GUI.skin.box.padding.top = ((int)(Screen.width * 0.09f));
        GUI.skin.box.normal.background = null;
        GUI.Box(new Rect(Screen.width * 0.25f, (Screen.height - Screen.width * 0.5f) / 2, Screen.width * 0.5f, Screen.width * 0.5f), fase);
        GUI.skin.box.padding.top = ((int)(Screen.width * 0.33f));
        GUI.Box(new Rect(Screen.width * 0.25f, (Screen.height - Screen.width * 0.5f) / 2, Screen.width * 0.5f, Screen.width * 0.5f), mundo);
        GUI.Label(new Rect(Screen.width * 0.45f, (Screen.height - Screen.width * 0.5f) / 2 + Screen.width * 0.25f, Screen.width * 0.1f, Screen.width * 0.02f), String.Empty);
    }
}
