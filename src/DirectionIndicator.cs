/*
 * Keeps an indicator upright, showing frente when the player's direcao is 1 and tras when it is -1
 * or 0. When TutorialInstru reaches etapa 3, it starts play once, then fades both indicators and
 * ramps the player's torque toward 20.
 */
using System;
using UnityEngine;

[Serializable]
public class DirectionIndicator : MonoBehaviour
{
    public GameObject frente;
    public GameObject tras;
    public GameObject player;
    public bool fimInstru;

    public virtual void Update()
    {
        print(PlayerPrefs.GetString("jogando"));
        // Setting world rotation each frame keeps the indicator axis-aligned whatever its parent
        // does.
        transform.rotation = Quaternion.identity;
        var passageiro = player.GetComponent<PlayerController>();
        if (passageiro.direcao == 1)
        {
            frente.SetActive(true);
            tras.SetActive(false);
        }
        else
        {
            if (passageiro.direcao == -1 || passageiro.direcao == 0)
            {
                frente.SetActive(false);
                tras.SetActive(true);
            }
        }

        if (player.GetComponent<TutorialInstru>().etapa == 3 && !fimInstru)
        {
            fimInstru = true;
            PlayerPrefs.SetString("jogando", "true");
            Time.timeScale = 1;
        }

        if (fimInstru)
        {
            // Alpha drops 0.05 per second, so a fully opaque indicator takes 20 s to fade out.
            var transparenciaIntro = frente.renderer.material.color.a - 0.05f * Time.deltaTime;
            var cor = frente.renderer.material.color;
            cor.a = transparenciaIntro;
            frente.renderer.material.color = cor;
            var transparenciaIntro2 = tras.renderer.material.color.a - 0.05f * Time.deltaTime;
            var cor2 = tras.renderer.material.color;
            cor2.a = transparenciaIntro2;
            tras.renderer.material.color = cor2;
            if (passageiro.torque < 20)
            {
                // For example, from 5 the ramp of 0.7 per second passes 20 after about 21 s and
                // then stops.
                passageiro.torque = (passageiro.torque + 0.7f * Time.deltaTime);
            }
        }
    }
}
