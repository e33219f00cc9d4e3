/*
 * Runs a five-second invincibility once invencible becomes true. Each frame it shows the seconds
 * left on the button, turns enemy colliders off and swaps the player to textura with ear and hair
 * hidden. Between seconds 4 and 5 the look alternates, and after 5 the normal look, colliders and
 * hidden button come back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Invencible : MonoBehaviour
{
	public bool invencible;

	public GameObject player;
	public GameObject orelha;
	public GameObject cabelo;
	public Texture textura;
	public Texture texturaOriginal;

	public GameObject[] inimigos;
	public float invincibleTimer;
	public float blinkTimer;
	public float blinkrate = 0.1f;

	public GameObject botaoInvencible;
	public Sprite textureBotaoEmpty;
	public AudioSource hit;

	public virtual void Start ()
	{
		// Captured once for TexturaOff to restore, so the player's material must carry its normal
		// texture when Start runs.
		texturaOriginal = player.renderer.material.mainTexture;
	}

	/// <summary>
	/// A new scene cancels any running power, clears the countdown text and restores the normal
	/// look.
	/// </summary>
	public virtual void OnLevelWasLoaded ()
	{
		invencible = false;
		invincibleTimer = 0;
		blinkTimer = 0;
		((Text)botaoInvencible.GetComponentInChildren(typeof(Text))).text = string.Empty;
		TexturaOff();
	}

	public virtual void Update ()
	{
		// The countdown is rounded by the 0 format: at invincibleTimer 1.3 it shows 4 (5 - 1.3 =
		// 3.7).
		if(invencible)
		{
			((Text)botaoInvencible.GetComponentInChildren(typeof(Text))).text = (5 - invincibleTimer).ToString("0");
			DesligaInimigos();
			TexturaOn();
			invincibleTimer = invincibleTimer + (1 * Time.deltaTime);
			// During the last second the texture blinks, with each cycle shorter than the one
			// before; the rate goes back to 0.1 when the power ends.
			if(invincibleTimer > 4 && invincibleTimer < 5)
			{
				if(blinkTimer < blinkrate)
				{
					TexturaOff();
					blinkTimer = blinkTimer + (Time.deltaTime);
				}
				else if(blinkTimer > blinkrate && blinkTimer < blinkrate * 2)
				{
					TexturaOn();
					blinkTimer = blinkTimer + (Time.deltaTime);
				}
				else
				{
					// A full off/on cycle has ended, so cycles last 0.2, then about 0.13, then
					// 0.09 seconds.
					blinkTimer = 0;
					blinkrate /= 1.5f;
				
				}
			}
			else if(invincibleTimer > 5)
			{
				invencible = false;
				TexturaOff();
				LigaInimigos();
				invincibleTimer = 0;
				blinkrate = 0.1f;
				((Text)botaoInvencible.GetComponentInChildren(typeof(Text))).text = string.Empty;
				((Image)botaoInvencible.GetComponent(typeof(Image))).enabled = false;
			}
		}
	}

	public virtual void DesligaInimigos ()
	{
		for(int i = 0; i < inimigos.Length; i++)
		{
			GameObject inimigo = inimigos[i];
			// Objects named borda keep their colliders through the power.
			if(inimigo.name != "borda")
				inimigo.collider.enabled = false;
		}
	}

	public virtual void LigaInimigos ()
	{
		for(int i = 0; i < inimigos.Length; i++)
		{
			GameObject inimigo = inimigos[i];
			if(inimigo.name != "borda")
				inimigo.collider.enabled = true;
		}
	}
	
	public virtual void TexturaOn ()
	{
		player.renderer.material.mainTexture = textura;
		orelha.SetActive(false);
		cabelo.SetActive(false);
	}

	public virtual void TexturaOff ()
	{
		player.renderer.material.mainTexture = texturaOriginal;
		orelha.SetActive(true);
		cabelo.SetActive(true);
	}
}
