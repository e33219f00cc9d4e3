/*
 * Draws a box holding a photo button. A press starts ScreenshotManager.Save and hides the button
 * until the frame ends. Once ScreenshotFinishedSaving calls ScreenshotSaved, a "saved to gallery"
 * label replaces the button until the component is enabled again.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class BotaoFoto : MonoBehaviour {
	public bool savedScreenshot;
	public bool hideGUI;
	public GUISkin finish;
	public Texture2D quadrado;   
	public Texture2D photoIcon;

	public virtual void  OnEnable (){
		// OnDisable removes this subscription, so each enabling adds ScreenshotSaved once.
		ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
		
		// Cleared on each enable, so the button returns after the label was shown.
		savedScreenshot = false;
		hideGUI = false;
	}
	
	public virtual void  OnGUI (){
		GUI.skin = finish;
		GUI.skin.box.normal.background = quadrado;
		GUI.skin.button.padding.top = 0;
		GUI.skin.button.normal.background = null;
		
		// Layout scales with screen width: at 1000×2000 the box sits at x 250, y (2000-500)/2+550
		// = 1300, and is 500 wide and 200 tall; the button is 100 square at x 450, y 1350.
		GUI.Box (new Rect(Screen.width*0.25f, (Screen.height - Screen.width*0.5f)/2 + Screen.width*0.55f, Screen.width*0.5f , Screen.width*0.2f), string.Empty);
		
		if (savedScreenshot){
			GUI.Label(new Rect(Screen.width*0.25f, (Screen.height - Screen.width*0.5f)/2 + Screen.width*0.6f, Screen.width*0.5f , Screen.width*0.1f ), "saved to gallery");
		}
		else if (!hideGUI){
			if (GUI.Button (new Rect (Screen.width*0.45f, (Screen.height - Screen.width*0.5f)/2 + Screen.width*0.6f, Screen.width*0.1f, Screen.width*0.1f), photoIcon)) {				
				StartCoroutine(ScreenshotManager.Save("Bamba", "Bamba", true));
				StartCoroutine(HideGUI());

				return;
			}
		}
	}
	
	public virtual IEnumerator  HideGUI (){
		hideGUI = true;
		// Waiting for the frame's end keeps the button undrawn for the rest of this frame's OnGUI
		// passes.
		yield return new WaitForEndOfFrame ();
		hideGUI = false;
	}
	
	public virtual void  ScreenshotSaved (){
		Debug.Log ("screenshot finished saving");
		
		savedScreenshot = true;
	}
	
	public virtual void  OnDisable (){
		ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
	}

}
