/*
 * Starts a session (starting 0, jogando true), loads LEVEL, and writes defaults trilha 1, control
 * 0 and easy 0 only where those keys are absent.
 */
using UnityEngine;

[System.Serializable]
public class PreStart : MonoBehaviour {

	public virtual void Start () {
		PlayerPrefs.SetInt("starting",0);
		Application.LoadLevel("LEVEL");
		PlayerPrefs.SetString("jogando","true");
		if(!PlayerPrefs.HasKey("trilha"))
			PlayerPrefs.SetInt("trilha",1);
		if(!PlayerPrefs.HasKey("control"))
			PlayerPrefs.SetInt("control",0);
		if(!PlayerPrefs.HasKey("easy"))
			PlayerPrefs.SetInt("easy",0);
	}

}
