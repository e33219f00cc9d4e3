/*
 * Once per instance, the first frame jogando reads gameOver, adds one to the saved try count under
 * the scene name plus k.
 */
using System;
using UnityEngine;

[Serializable]
public class KillCount : MonoBehaviour
{

	private int gameOverCount;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		if(gameOverCount == 0 && PlayerPrefs.GetString("jogando") == "gameOver")
		{
			gameOverCount = 1;
			PlayerPrefs.SetInt(Application.loadedLevelName + "k", (PlayerPrefs.GetInt(Application.loadedLevelName + "k") + 1));
		}
	}
}
