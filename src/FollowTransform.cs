/*
 * Each frame, this snaps the object to targetTransform's position, and to its forward direction
 * when faceForward is set. Update relies on Start having cached thisTransform.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FollowTransform : MonoBehaviour {
	public Transform targetTransform;
	public bool faceForward = false;
	private Transform thisTransform;

	public virtual void  Start (){
		thisTransform = transform;
	}

	public virtual void  Update (){
		thisTransform.position = targetTransform.position;
		if (faceForward)
			thisTransform.forward = targetTransform.forward;
	}
}
