/*
 * Shows a records screen drawn with IMGUI. Start totals each world's five per-level tries ("k")
 * and claps ("c") counts from PlayerPrefs into per-world keys. OnGUI then draws the table for the
 * world stored under "Mundo", with a totals row and export and clean controls. confirmaClean
 * switches OnGUI between the table and a yes/no erase dialog. The ScreenshotManager
 * finished-saving event sets savedScreenshot, and Update clears it three seconds later. All rows
 * are placed from one vertical base derived from the camera's viewport.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ranking : MonoBehaviour {
	
	public GUISkin ranking;
	public GUISkin totalzao;
	/// <summary>
	/// Set by ScreenshotSaved; while true the export button is replaced by a "saved to gallery"
	/// label.
	/// </summary>
	public bool savedScreenshot;
	public Texture2D photoIcon;
	/// <summary>
	/// True from the moment an export starts until that frame ends; OnGUI skips the export and
	/// clean controls while it is set.
	/// </summary>
	public bool hideGUI;
	public Texture2D quadrado;
	public float screenshotTimer;
	/// <summary>
	/// Set by the clean control and cleared by either dialog button.
	/// </summary>
	public bool confirmaClean;


	/// <summary>
	/// Totals are recomputed from the per-level keys each time the scene starts, for every world 1
	/// to 5, so OnGUI shows totals as of scene start.
	/// </summary>
	public virtual void Start () {
		//SomaKills
		SomaKillsMundo("1");
		SomaKillsMundo("2");
		SomaKillsMundo("3");
		SomaKillsMundo("4");
		SomaKillsMundo("5");
		// Subscribed on every Start and removed in OnDestroy.
		ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;	
	}
	
	
	public virtual void Update () {
		if(savedScreenshot == true){
			// Only counts while the saved label is showing; once past 3 seconds the timer restarts
			// at zero and the export button comes back.
			screenshotTimer += 1 * Time.deltaTime;
		if(screenshotTimer > 3){
			screenshotTimer = 0;
			savedScreenshot = false;
		}}
}
	
	/// <summary>
	/// Writes "mundo{m}k" as the sum of "M{m}L1k" through "M{m}L5k", and "mundo{m}c" the same way
	/// from the c keys; unset keys read as 0, e.g. L1k=3, L2k=4 and the rest unset give 7.
	/// </summary>
	public virtual void SomaKillsMundo (string mundo) {
		
		PlayerPrefs.SetInt("mundo" + mundo + "k", PlayerPrefs.GetInt("M" + mundo + "L1k") + PlayerPrefs.GetInt("M" + mundo + "L2k") + PlayerPrefs.GetInt("M" + mundo + "L3k") + PlayerPrefs.GetInt("M" + mundo + "L4k") + PlayerPrefs.GetInt("M" + mundo + "L5k"));
PlayerPrefs.SetInt("mundo" + mundo + "c", PlayerPrefs.GetInt("M" + mundo + "L1c") + PlayerPrefs.GetInt("M" + mundo + "L2c") + PlayerPrefs.GetInt("M" + mundo + "L3c") + PlayerPrefs.GetInt("M" + mundo + "L4c") + PlayerPrefs.GetInt("M" + mundo + "L5c"));
	}
	
	
	
	/// <summary>
	/// The dialog replaces the table entirely, so nothing else is drawn while a clean is pending.
	/// </summary>
	public virtual void OnGUI () {
		if(confirmaClean)
		ConfirmaClean();
		else{
		
		GuiMundo(PlayerPrefs.GetInt("Mundo"));
		
		if(hideGUI == false)
			BotaoFoto();
}
}
	
	/// <summary>
	/// Each row's y is Screen.height*0.075*row plus dist_topo_base: headers on row 1, levels 1 to 5
	/// on rows 2 to 6, totals at row 0.1. Columns sit at 20% (level images), 42.5% (tries) and
	/// 67.5% (claps) of the width.
	/// </summary>
	public virtual void GuiMundo (int mundo) {
		
		// With Screen.height 1000 and camera.rect.y 0 the base is 1000 - 700 = 300; with rect.y
		// 0.1 it is 900 - 700 = 200.
		float dist_topo_base = (Screen.height * (1 - camera.rect.y) - (0.7f * Screen.height));
		float hori = (0.2f * Screen.width);
		float vert =  (0.425f * Screen.width);
		float cinza =  (0.675f * Screen.width);
		float largura = (Screen.width * 0.15f);
		float altura = Screen.height * 0.1f;
		float distanciados = 0.075f;
		// Style fields set below are written into the assigned skin, so they carry into later
		// draws, including the next frame, until another line resets them.
		GUI.skin = ranking;
		
		// Each level image is loaded from Resources under the same name as the level's record
		// keys, M{m}L{n}.
		Object lvl1 = Resources.Load("M" + mundo + "L1");
		Object lvl2 = Resources.Load("M" + mundo + "L2");
		Object lvl3 = Resources.Load("M" + mundo + "L3");
		Object lvl4 = Resources.Load("M" + mundo + "L4");
		Object lvl5 = Resources.Load("M" + mundo + "L5");
	
		GUI.skin.label.fontSize = (Screen.width / 22);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontStyle = FontStyle.Bold;
		GUI.Label (new Rect (vert, (Screen.height * distanciados) + dist_topo_base, largura, altura), "TRIES");
		GUI.Label (new Rect (cinza, (Screen.height * distanciados * 1) + dist_topo_base, largura, altura), "CLAPS");
		
		GUI.skin.label.fontSize = (Screen.width / 18);
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.label.fontStyle = FontStyle.Normal;
		
		GUI.Label (new Rect (hori, (Screen.height * distanciados * 2) + dist_topo_base, largura, altura), (Texture)lvl1);
		GUI.Label (new Rect (hori, (Screen.height * distanciados * 3) + dist_topo_base, largura, altura), (Texture)lvl2);
		GUI.Label (new Rect (hori, (Screen.height * distanciados * 4) + dist_topo_base, largura, altura), (Texture)lvl3);
		GUI.Label (new Rect (hori, (Screen.height * distanciados * 5) + dist_topo_base, largura, altura), (Texture)lvl4);
		GUI.Label (new Rect (hori, (Screen.height * distanciados * 6) + dist_topo_base, largura, altura), (Texture)lvl5);
		
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		TryLevel(vert, distanciados, dist_topo_base, largura, altura, 1, mundo, "k");
		TryLevel(vert, distanciados, dist_topo_base, largura, altura, 2, mundo, "k");
		TryLevel(vert, distanciados, dist_topo_base, largura, altura, 3, mundo, "k");
		TryLevel(vert, distanciados, dist_topo_base, largura, altura, 4, mundo, "k");
		TryLevel(vert, distanciados, dist_topo_base, largura, altura, 5, mundo, "k");
		
		ClapsLevel(cinza, distanciados, dist_topo_base, largura, altura, 1, mundo);
		ClapsLevel(cinza, distanciados, dist_topo_base, largura, altura, 2, mundo);
		ClapsLevel(cinza, distanciados, dist_topo_base, largura, altura, 3, mundo);
		ClapsLevel(cinza, distanciados, dist_topo_base, largura, altura, 4, mundo);
		ClapsLevel(cinza, distanciados, dist_topo_base, largura, altura, 5, mundo);
		//totalzão!!
		GUI.skin = totalzao;
		GUI.skin.label.fontStyle = FontStyle.Bold;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// Totals under 1000 print as numbers, with a smaller font once either passes 100. Values
		// from 1000 up print as "+999".
		if (PlayerPrefs.GetInt("mundo" + mundo + "k") < 1000 && PlayerPrefs.GetInt ("mundo" + mundo + "c") < 1000){
			// The test is strictly greater than 100, so a total of exactly 100 still uses the
			// larger Screen.width/10 font.
			if (PlayerPrefs.GetInt("mundo" + mundo + "k") > 100  || PlayerPrefs.GetInt("mundo" + mundo + "c") > 100)
		GUI.skin.label.fontSize = (Screen.width / 14);
			else
				GUI.skin.label.fontSize = (Screen.width / 10);
			
			GUI.Label (new Rect (vert, (Screen.height * distanciados * 0.1f) + dist_topo_base, largura, altura * 1.2f), PlayerPrefs.GetInt("mundo" + mundo + "k").ToString());
		GUI.Label (new Rect (cinza, (Screen.height * distanciados * 0.1f) + dist_topo_base, largura, altura * 1.2f), PlayerPrefs.GetInt ("mundo" + mundo + "c").ToString());}
			else if (PlayerPrefs.GetInt("mundo" + mundo + "k") >= 1000 && PlayerPrefs.GetInt ("mundo" + mundo + "c") >= 1000){
				GUI.skin.label.fontSize = (Screen.width / 16);
				GUI.Label (new Rect (vert, (Screen.height * distanciados * 0.1f) + dist_topo_base, largura, altura * 1.2f), "+999");
		GUI.Label (new Rect (cinza, (Screen.height * distanciados * 0.1f) + dist_topo_base, largura, altura * 1.2f), "+999");}
		else if (PlayerPrefs.GetInt("mundo" + mundo + "k") >= 1000 && PlayerPrefs.GetInt ("mundo" + mundo + "c") < 1000){
			GUI.skin.label.fontSize = (Screen.width / 16);
			GUI.Label (new Rect (vert, (Screen.height * distanciados * 0.1f) + dist_topo_base, largura, altura * 1.2f), "+999");
		GUI.Label (new Rect (cinza, (Screen.height * distanciados * 0.1f) + dist_topo_base, largura, altura * 1.2f), PlayerPrefs.GetInt("mundo" + mundo + "c").ToString());}
		else if (PlayerPrefs.GetInt("mundo" + mundo + "k") < 1000 && PlayerPrefs.GetInt ("mundo" + mundo + "c") >= 1000){
			GUI.skin.label.fontSize = (Screen.width / 16);
			GUI.Label (new Rect (vert, (Screen.height * distanciados * 0.1f) + dist_topo_base, largura, altura * 1.2f), PlayerPrefs.GetInt("mundo" + mundo + "k").ToString());
		GUI.Label (new Rect (cinza, (Screen.height * distanciados * 0.1f) + dist_topo_base, largura, altura * 1.2f), "+999");}	
}
	
	
	/// <summary>
	/// Row level+1 keeps level 1 just below the header: level 3 with height 1000 and base 300 lands
	/// at 1000*0.075*4 + 300 = 600. A stored 0 shows "-".
	/// </summary>
	public virtual void TryLevel (float col, float linha, float dist, float largura, float altura, int level, int mundo, string tipo) {
		
			
			if(PlayerPrefs.GetInt("M" + mundo + "L" + level + tipo) == 0)
				GUI.Label (new Rect (col, (Screen.height * linha * (level + 1)) + dist, largura, altura), "-");
			
			else
			GUI.Label (new Rect (col, (Screen.height * linha * (level + 1)) + dist, largura, altura), PlayerPrefs.GetInt("M" + mundo + "L" + level + tipo).ToString());
		
			
	}
	
	
	/// <summary>
	/// The "-" test reads the level's k key while the value shown is its c key. So a level with
	/// tries but no claps shows "0", and a level with no tries shows "-" whatever its c key holds.
	/// </summary>
	public virtual void ClapsLevel (float col, float linha, float dist, float largura, float altura, int level, int mundo) {
		
			if(PlayerPrefs.GetInt("M" + mundo + "L" + level + "k")  == 0)	
				GUI.Label (new Rect (col, (Screen.height  * linha * (level + 1)) + dist, largura, altura), "-");	
			else
			GUI.Label (new Rect (col, (Screen.height  * linha * (level + 1)) + dist, largura, altura), PlayerPrefs.GetInt("M" + mundo + "L" + level + "c")  .ToString());
		
			
	}
	
	
	 /// <summary>
	 /// StartCoroutine runs this up to the yield at once, so hideGUI is already true for the
	 /// remaining OnGUI calls of the frame that began the export.
	 /// </summary>
	 public virtual IEnumerator HideGUI()
    {
		hideGUI = true;
        yield return new WaitForEndOfFrame();
		hideGUI = false;
    }
	
	 public virtual void ScreenshotSaved()
    {
        Debug.Log("screenshot finished saving");
		savedScreenshot = true;
    }

	 /// <summary>
	 /// Removes the handler added in Start, so the static event no longer calls into this destroyed
	 /// component.
	 /// </summary>
	 public virtual void OnDestroy()
    {
		ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
    }
	
	 /// <summary>
	 /// Draws the footer on row 8 of GuiMundo's grid, recomputing the same base inline. Buttons get
	 /// no background and no top padding, so they render as plain text.
	 /// </summary>
	 public virtual void BotaoFoto () {
	
	GUI.skin = ranking;
	GUI.skin.box.normal.background = quadrado;
	GUI.skin.button.padding.top =0;
	GUI.skin.button.normal.background = null;
	GUI.skin.button.alignment = TextAnchor.UpperLeft;
	GUI.skin.label.fontSize = (Screen.width / 22);
	


        if (savedScreenshot == false){
		// The K key starts the same export as the button.
		if (GUI.Button (new Rect ((0.2f * Screen.width), (Screen.height * 0.075f * 8) + ((Screen.height * (1 - camera.rect.y) - (0.7f * Screen.height))), (Screen.width * 0.3f), (Screen.height * 0.1f * 0.5f)), "export") || Input.GetKeyDown (KeyCode.K) == true) {
                //Take a screenshot
				StartCoroutine(ScreenshotManager.Save("Bamba", "Bamba", true));
				StartCoroutine(HideGUI());
				}
        }
        else {
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label (new Rect ((0.2f * Screen.width), (Screen.height * 0.075f * 8) + ((Screen.height * (1 - camera.rect.y) - (0.7f * Screen.height))), (Screen.width * 0.3f), (Screen.height * 0.1f)), "saved to gallery");


		}
		
			// The button font size is set only after the export button is drawn, so that button
			// uses the size this line left in the skin on the previous frame.
			GUI.skin.button.alignment = TextAnchor.UpperRight;
			GUI.skin.button.fontSize = (Screen.width / 22);
			// Clean, or the C key, only opens the confirmation dialog; nothing is erased here.
			if (GUI.Button (new Rect ((0.675f * Screen.width), (Screen.height * 0.075f * 8) + ((Screen.height * (1 - camera.rect.y) - (0.7f * Screen.height))), (Screen.width * 0.15f), (Screen.height * 0.1f * 0.5f)), "clean") || Input.GetKeyDown (KeyCode.C) == true){
     
				confirmaClean = true;}
}
	
	 public virtual void Clean (int mundo) {
		
		CleanMundo (mundo);
	}
	
	 /// <summary>
	 /// Zeroes claps, then tries, for levels 1 to 5, then both world totals, so the table shows "-"
	 /// and 0 at once. Completion markers stored as "M{m}L{n}" strings are separate keys and stay.
	 /// </summary>
	 public virtual void CleanMundo (int mundo) {
		
		
		CleanLevel (mundo, 1, "c");
		CleanLevel (mundo, 2, "c");
		CleanLevel (mundo, 3, "c");
		CleanLevel (mundo, 4, "c");
		CleanLevel (mundo, 5, "c");	
		CleanLevel (mundo, 1, "k");
		CleanLevel (mundo, 2, "k");
		CleanLevel (mundo, 3, "k");
		CleanLevel (mundo, 4, "k");
		CleanLevel (mundo, 5, "k");
		
		PlayerPrefs.SetInt("mundo" + mundo + "k", 0);
		PlayerPrefs.SetInt("mundo" + mundo + "c", 0);
		
		
		
	}
	
	 public virtual void CleanLevel (int mundo, int level, string tipo) {
		PlayerPrefs.SetInt("M" + mundo + "L" + level + tipo, 0);
}
	
	 /// <summary>
	 /// Uses GuiMundo's vertical base; YES and NO split the middle half of the screen on row 4.
	 /// </summary>
	 public virtual void ConfirmaClean () {
		float dist_topo_base = (Screen.height * (1 - camera.rect.y) - (0.7f * Screen.height));
		float distanciados = 0.075f;
		GUI.skin = ranking;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontStyle = FontStyle.Normal;
		GUI.skin.button.fontStyle = FontStyle.Normal;
		GUI.Label (new Rect (Screen.width * 0.25f, (Screen.height * distanciados ) + dist_topo_base, (Screen.width * 0.5f), (Screen.height * 0.4f)), "Records for this 5 levels will be erased. Level advance will not be lost.\nAre you sure?");
		if (GUI.Button(new Rect((Screen.width * 0.25f), (Screen.height * distanciados * 4) + dist_topo_base, (Screen.width * 0.25f), (Screen.height * 0.4f)), "YES")){
			// Erases the world stored under "Mundo", the one the table was showing.
			Clean (PlayerPrefs.GetInt("Mundo"));
			confirmaClean = false;
		}
		if (GUI.Button(new Rect((Screen.width * 0.5f), (Screen.height * distanciados * 4) + dist_topo_base, (Screen.width * 0.25f), (Screen.height * 0.4f)), "NO")){
			confirmaClean = false;
		}
	}
	
}
