using UnityEngine;
using System;

[System.Serializable]
public class AnimaComemora : MonoBehaviour {

	// Use this for initialization
	public virtual void  Start (){
		// Adds frames 1231 to 1282 of the default clip under the name "Final".
		animation.AddClip(animation.clip,"Final",1231,1282);
	}

	// Update is called once per frame
	public virtual void  Update (){
	
	}
}
