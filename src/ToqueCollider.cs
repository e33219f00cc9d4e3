/*
 * Ends the run when this object meets anything tagged "inimigo", by trigger or by collision. It
 * calls GameOver, then ContatoFisico, on the Player's PlayerController found at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class ToqueCollider : MonoBehaviour
{
    public GameObject player;

    public virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Contacts are ignored while "jogando" is "levelComplete", so a finished level cannot turn
        // into a loss.
        if (other.gameObject.tag == "inimigo" && PlayerPrefs.GetString("jogando") != "levelComplete")
        {
            player.GetComponent<PlayerController>().GameOver();
            player.GetComponent<PlayerController>().ContatoFisico();
            print("tocou");
        }
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "inimigo" && PlayerPrefs.GetString("jogando") != "levelComplete")
        {
            player.GetComponent<PlayerController>().GameOver();
            player.GetComponent<PlayerController>().ContatoFisico();
            print("tocou");
        }
    }
}
