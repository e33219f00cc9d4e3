/*
 * After the first Fire1 press, restarts the clip whenever it stops while timeScale exceeds 0.9,
 * and pauses it otherwise.
 */
using UnityEngine;

[System.Serializable]
public class SfxConstante : MonoBehaviour {
	
	public bool startou;
	
	
	public virtual void Update () {
		
		if(startou == true){
			
			if(Time.timeScale > 0.9f){
				if (audio.isPlaying == false)
					audio.Play();
			}	
			else
				audio.Pause();
		}
		else{	if(Input.GetButton("Fire1"))
			startou = true;
	}
	}
}
