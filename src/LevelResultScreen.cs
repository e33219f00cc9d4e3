/*
 * Drives the level-complete screen with game time frozen. OnGUI shows a BRAVO window, swaps it for
 * a TAP TO CONTINUE button only between 5 and 8 real seconds after Start, and adds a photo button
 * below. While a screenshot is taken, only a bottom watermark with level and stats is drawn. Both
 * big buttons go to the next unfinished level or back to the LEVEL scene, and Update scrolls a
 * banner texture by real time.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class LevelResultScreen : MonoBehaviour
{
	public GUISkin finish;
	public GUISkin pause;

	public Texture quadrado;
	public bool savedScreenshot = false;
	public Texture2D photoIcon;
	public bool hideGUI = false;

	public GameObject diafragma;

	public int spareCounter;

	public AudioSource somFoto;

	public GameObject faixaFrente;
	public int scrollOffset;

	public float realTime;

	public GameObject panelAd;

	public virtual void Start ()
	{
		// The finish itself counts as a try, so winning without a game over reads 1 and shows
		// FIRST TRY.
		PlayerPrefs.SetInt(Application.loadedLevelName + "k", (PlayerPrefs.GetInt(Application.loadedLevelName + "k") + 1));
		// With game time stopped, every timer on this screen uses Time.realtimeSinceStartup
		// instead.
		Time.timeScale = 0;
		// Removed again in OnDestroy so the event stops calling this screen once it is gone.
		ScreenshotManager.ScreenshotFinishedSaving += new System.Action(ScreenshotSaved);

		realTime = Time.realtimeSinceStartup;

		Component[] audios = GetComponents(typeof(AudioSource));
		// The photo sound is the ninth AudioSource on this object; with fewer than nine this index
		// throws.
		somFoto = (AudioSource)audios[8];
				
		// The object tagged adsystem must exist here, or the SetActive call fails.
		panelAd = GameObject.FindGameObjectWithTag("adsystem");
		panelAd.SetActive(false);
	}

	public virtual void OnGUI ()
	{
		if(hideGUI == false)
		{
			// Before 5 and after 8 real seconds the BRAVO window shows; in between, the continue
			// prompt replaces it.
			if((Time.realtimeSinceStartup - realTime) >= 5 && (Time.realtimeSinceStartup - realTime) <= 8)
			{
				Continue();
			}
			else
			{
				FinishWindow();
			}
			BotaoFoto();
		}
		else
		{
			// While hideGUI is set, this frame draws only the watermark strip instead of the
			// buttons.
			WaterMark();
		}
	}

	public virtual void Update() 
	{
		PassaFaixa();
	}

	public virtual void FinishWindow ()
	{
		GUI.skin = finish;
		// Sizes follow screen width: on a 1080-wide screen the font is 108 and the top padding 97.
		GUI.skin.button.fontSize = Screen.width / 10;
		GUI.skin.button.padding.top = (int)(Screen.width * 0.09f);
		// The button is a square half the screen width, centered; on 1080x1920 it spans x 270 to
		// 810 and y 690 to 1230.
		GUI.skin.button.normal.background = (Texture2D)quadrado;
		
	
		//Continua
		if(GUI.Button(new Rect(Screen.width * 0.25f,(Screen.height - Screen.width * 0.5f) / 2,Screen.width * 0.5f,Screen.width * 0.5f),"BRAVO!"))
		{
			// CONTINUAR PARA A PRÓXIMA FASE
			if(PlayerPrefs.GetString("jogando") == "mundoComplete")
			{
				Application.LoadLevel("LEVEL");
			}
			else
			{
				// The fourth character of the scene name is the level number (M2L3 gives 3); level
				// 5 always returns to LEVEL.
				if(Application.loadedLevelName.Substring(3,1) != "5")
				{
					// An already completo next level sends the player to LEVEL; otherwise the next
					// build index loads, so that scene must be the next level.
					if(PlayerPrefs.GetString("M" + PlayerPrefs.GetInt("Mundo") + "L" + (int.Parse(Application.loadedLevelName.Substring(3,1)) + 1)) == "completo")
					{
						Application.LoadLevel("LEVEL");
					}
					else
					{
						Application.LoadLevel(Application.loadedLevel + 1);
					}	
				}
				else
				{
					Application.LoadLevel("LEVEL");
				}
			}
		}
		
		GUI.Label(new Rect(Screen.width * 0.3f,((Screen.height - Screen.width * 0.5f) / 2) + (Screen.width * 0.25f),Screen.width * 0.4f, Screen.width * 0.02f),string.Empty);
		GUI.skin.label.fontSize = Screen.height / 33;

		if(Application.loadedLevelName == "M1L1")
		{
			GUI.Label(new Rect(Screen.width * 0.3f,((Screen.height - Screen.width * 0.5f) / 2) + 0.2f * Screen.width,Screen.width * 0.4f, Screen.width * 0.3f),"You're ready to play Bamba!");
		}
		else
		{
			// Tries are read from the scene name plus k, claps from the scene name plus c, where
			// zero shows NO CLAPS.
			if(PlayerPrefs.GetInt(Application.loadedLevelName + "k") == 1)
			{
				GUI.Label(new Rect(Screen.width * 0.3f,((Screen.height - Screen.width * 0.5f) / 2) + 0.24f * Screen.width,Screen.width * 0.4f, Screen.width * 0.1f)," FIRST TRY!");
			}
			else
			{
				GUI.Label(new Rect(Screen.width * 0.3f,((Screen.height - Screen.width * 0.5f) / 2) + 0.24f * Screen.width,Screen.width * 0.4f, Screen.width * 0.1f),PlayerPrefs.GetInt(Application.loadedLevelName + "k")+ " TRIES");
			}
			
			if(PlayerPrefs.GetInt(Application.loadedLevelName + "c") == 0)
			{
				GUI.Label(new Rect(Screen.width * 0.3f,((Screen.height - Screen.width * 0.5f) / 2) + 0.36f * Screen.width,Screen.width * 0.4f, Screen.width * 0.1f),"NO CLAPS");
			}
			else
			{
				GUI.Label(new Rect(Screen.width * 0.3f,((Screen.height - Screen.width * 0.5f) / 2) + 0.36f * Screen.width,Screen.width * 0.4f, Screen.width * 0.1f),PlayerPrefs.GetInt(Application.loadedLevelName + "c") + " CLAPS");
			}
		}

		GUI.skin = pause;
					
		GUI.Label(new Rect(Screen.width * 0.3f,((Screen.height - Screen.width * 0.5f) / 2) + (Screen.width * 0.2f),Screen.width * 0.4f, Screen.width * 0.02f),string.Empty);
		
		if(Application.loadedLevelName == "M1L1")
		{
			return;
		}

		GUI.Label(new Rect(Screen.width * 0.4f,((Screen.height - Screen.width * 0.5f) / 2) + (Screen.width * 0.34f),Screen.width * 0.2f, Screen.width * 0.004f),string.Empty);
	}

	public virtual void BotaoFoto ()
	{		
		GUI.skin = finish;
		GUI.skin.box.normal.background = (Texture2D)quadrado;
		GUI.skin.button.padding.top = 0;
		GUI.skin.button.normal.background = null;
		GUI.skin.label.fontSize = Screen.width / 20;

		GUI.Box(new Rect(Screen.width * 0.25f,((Screen.height - Screen.width * 0.5f) / 2) + (Screen.width * 0.55f),Screen.width * 0.5f,Screen.width * 0.2f), string.Empty);		
		
		if(savedScreenshot == false)
		{			
			//Screenshot
			if(GUI.Button(new Rect(Screen.width * 0.45f, ((Screen.height - Screen.width * 0.5f) / 2) + (Screen.width * 0.6f),Screen.width * 0.1f,Screen.width * 0.1f),photoIcon))
			{
				// Saving and hiding start together; the sound is not restarted by a tap while it
				// is still playing.
				StartCoroutine(ScreenshotManager.Save("Bamba", "Bamba", true));
				StartCoroutine(HideGUI());
				if(somFoto.isPlaying == false) {somFoto.Play();}
			}
		}
		else
		{
			GUI.Label(new Rect(Screen.width * 0.25f, ((Screen.height - Screen.width * 0.5f) / 2) + (Screen.width * 0.6f),Screen.width * 0.5f,Screen.width * 0.1f),"saved to gallery");		
		}
	}

	virtual public IEnumerator HideGUI ()
	{
		hideGUI = true;
		// hideGUI stays true only until this frame ends, so just that frame's OnGUI draws the
		// watermark.
		yield return new WaitForEndOfFrame();
		hideGUI = false;
	}

	/// <summary>
	/// Called through the ScreenshotManager event until the screen is destroyed.
	/// </summary>
	virtual public void ScreenshotSaved ()
	{
		Debug.Log("screenshot finished saving");
		// From now on the photo button is replaced by the saved to gallery label for the rest of
		// this screen.
		savedScreenshot = true;
	}

	public virtual void OnDestroy ()
	{
		ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
	}

	public virtual void WaterMark ()
	{
		// The badge reads level then world from the scene name, so M2L3 shows 3-2, beside the
		// tries and claps.
		GUI.skin = finish;
		
		//fundo
		GUI.Box(new Rect(0,Screen.height * 0.9f,Screen.width * 1.01f,Screen.width * 1.01f),quadrado);

		//fase
		GUI.Button(new Rect(Screen.width * 0.05f,Screen.height * 0.93f,Screen.width * 0.2f,Screen.height * 0.1f), Application.loadedLevelName.Substring(3,1).ToString() + "-" + Application.loadedLevelName.Substring(1,1).ToString());
		GUI.skin.label.fontSize = Screen.height / 33;
		
		if(Application.loadedLevelName == "M1L1")
		{
			GUI.Label(new Rect(Screen.width * 0.3f,((Screen.height - Screen.width * 0.5f) / 2) + 0.2f * Screen.width,Screen.width * 0.4f, Screen.width * 0.3f),"Tutorial");
		}
		else
		{
			if(PlayerPrefs.GetInt(Application.loadedLevelName + "k") == 1)
			{
				GUI.Label(new Rect(Screen.width * 0.25f,Screen.height * 0.93f,Screen.width * 0.4f, Screen.width * 0.1f),"FIRST TRY!");
			}
			else
			{
				GUI.Label(new Rect(Screen.width * 0.25f,Screen.height * 0.93f,Screen.width * 0.4f, Screen.width * 0.1f),PlayerPrefs.GetInt(Application.loadedLevelName + "k")+ " TRIES");
			}
			
			if(PlayerPrefs.GetInt(Application.loadedLevelName + "c") == 0)
			{
				GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.93f,Screen.width * 0.4f, Screen.width * 0.1f),"NO CLAPS");
			}
			else
			{
				GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.93f,Screen.width * 0.4f, Screen.width * 0.1f),PlayerPrefs.GetInt(Application.loadedLevelName + "c") + " CLAPS");
			}
		}
		
		GUI.skin = pause;
	}

	public virtual void PassaFaixa ()
	{
		// Adds the whole real time since Start each frame, truncated to int: nothing moves during
		// the first second, and at 2.5 seconds each frame adds 2.
		scrollOffset = (int)(scrollOffset + (Time.realtimeSinceStartup - realTime));
		// Scaled by -0.001, so 1000 accumulated units shift the texture one full repeat to the
		// left.
		faixaFrente.renderer.material.SetTextureOffset("_MainTex",new Vector2((scrollOffset * -1 * 0.001f),0.0f));
	}

	public virtual void Continue ()
	{
		// Uses the pause skin; the navigation below matches the BRAVO button in FinishWindow.
		GUI.skin = pause;

		GUI.skin.button.fontSize = Screen.width / 20;
		GUI.skin.button.padding.top = 0;
		GUI.skin.button.normal.background = (Texture2D)quadrado;

		//Continua
		if(GUI.Button(new Rect(Screen.width * 0.25f, (Screen.height - Screen.width * 0.5f) / 2, Screen.width * 0.5f, Screen.width * 0.5f),"TAP TO\nCONTINUE"))
		{
			//continuar para próxima fase
			if(PlayerPrefs.GetString("jogando") == "mundoComplete")
			{
				Application.LoadLevel("LEVEL");
			}
			else
			{
				if(Application.loadedLevelName.Substring(3,1) != "5")
				{
					if(PlayerPrefs.GetString("M" + PlayerPrefs.GetInt("Mundo") + "L" + (int.Parse(Application.loadedLevelName.Substring(3,1)) + 1)) == "completo")
					{
						Application.LoadLevel("LEVEL");
					}
					else
					{
						Application.LoadLevel(Application.loadedLevel + 1);
					}
				}
				else
				{
					Application.LoadLevel("LEVEL");
				}	
			}
		}
	}
}
