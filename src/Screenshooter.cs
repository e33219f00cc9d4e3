/*
 * Captures the screen through ScreenshotManager.Save when the pause-textured button is clicked or
 * E is pressed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Screenshooter : MonoBehaviour {
	
	public Texture2D pause;
	
	public virtual void OnGUI () {
		if (GUI.Button(new Rect((50), (Screen.height - 0.06f * Screen.height), (Screen.height * 0.06f), (Screen.height * 0.06f)), pause))
			 StartCoroutine(ScreenshotEncode());
	}
		
		
	public virtual void Update () {
		if (Input.GetKeyDown("e"))
			 StartCoroutine(ScreenshotEncode());
	}
		
	public virtual IEnumerator ScreenshotEncode()
	{
	    // The save starts only after the current frame finishes rendering.
	    yield return new WaitForEndOfFrame();
	 
		StartCoroutine(ScreenshotManager.Save ("MyScreenshot", "ScreenshotApp", true));
		
	}
}
