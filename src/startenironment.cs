using UnityEngine;
using System; 

[Serializable]
public class startenironment : MonoBehaviour {
	public GameObject ENVR;
	// Use this for initialization
	public virtual void  Start (){
		// ENVR must be assigned. It is only activated here, once, on start.
		ENVR.SetActive(true);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
	}
}
