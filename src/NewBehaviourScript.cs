/*
 * Drives a projectile: Start gives it an impulse of 25 along its own forward axis and sets a
 * deadline 2.5 seconds ahead, after which Update destroys it.
 */
using UnityEngine;
using System; 

[Serializable]
public class NewBehaviourScript : MonoBehaviour {
	
	public bool hitBoolean;
	public float time;
	// Use this for initialization
	public virtual void  Start (){
		hitBoolean = false;
	    time = Time.time+2.5f;
		GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 25,ForceMode.Impulse);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
		if(time<Time.time)
		{
			Destroy (gameObject);
		}
	}
	
	public virtual void OnTriggerEnter ( Collider other  ){
		print(other.gameObject.name);
		// Names match as substrings; a tankBullet contact leaves it alive, and any other trigger
		// destroys it.
		if(other.gameObject.name.Contains("Marine_Troop")){
			hitBoolean = true;
			print("dada");
			Destroy(gameObject);
		}else if(other.gameObject.name.Contains("tankBullet"))
		{
			return;	
		}else{
			Destroy(gameObject);
			
		}
		
		
	}
}
