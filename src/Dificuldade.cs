/*
 * At start, sets the game time scale from the saved Dificuldade value (1, 1.2 or 1.6); any other
 * value leaves it unchanged.
 */
using UnityEngine;

public class Dificuldade : MonoBehaviour {
	
	void Start(){
		int dificuldade = PlayerPrefs.GetInt("Dificuldade");
		if(dificuldade == 1){
			Time.timeScale = 1;
		}
		else if(dificuldade == 2){
			Time.timeScale = 1.2f;
		}
		else if(dificuldade == 3){
			Time.timeScale = 1.6f;
		}
	}
}
