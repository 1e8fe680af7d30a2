using UnityEngine;
using System; 

[Serializable]
public class FollowTransform : MonoBehaviour {
	public Transform targetTransform;
	public bool faceForward = false;
	private Transform thisTransform;
	
	// Use this for initialization
	public virtual void  Start (){
		// The transform is cached once on Start, which Update relies on.
		thisTransform = transform;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// This copies position every frame. Rotation follows only through the forward vector, and
		// only when faceForward is set.
		thisTransform.position = targetTransform.position;
		if(faceForward)
			thisTransform.forward = targetTransform.forward;
	}
}
