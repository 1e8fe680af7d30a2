/*
 * Drives a fired rocket forward each frame and resolves each collision by the other object's tag.
 * Any hit not tagged TankBody stops the rocket, hides children 0 and 2, freezes the body, enables
 * ExplosionRkt and destroys it after 2 seconds; a TankBody hit activates child 1 of the tank's
 * parent and destroys the rocket at once.
 */
using UnityEngine;

public class RPGRocketScript : MonoBehaviour {
	private Rigidbody rb;
	public GameObject ExplosionRkt;
	private bool addForce;
	public SmoothMouseLook MouseLookComponent;
	private Transform mainCamTransform;
	public FPSRigidBodyWalker FPSWalkerComponent;
	private Transform dir;
	public Vector3 target;

	// Use this for initialization
	void Start () {
		target = Vector3.zero;
		FPSWalkerComponent = GetComponent<FPSRigidBodyWalker> ();
		mainCamTransform = Camera.main.transform;
		MouseLookComponent = mainCamTransform.parent.transform.GetComponent<SmoothMouseLook> ();
		addForce = true;
		rb = GetComponent<Rigidbody> ();
		Destroy (gameObject, 5f);
	
	}
	
	// Update is called once per frame
	void Update () {

		//Moving rocket object to forward direction

		if (addForce) {

			// Moves 60 units per second along local forward by direct translation, not physics
			// force, until a collision clears addForce.
			gameObject.transform.Translate (Vector3.forward * 60f * Time.deltaTime);
		}
	}

	void OnCollisionEnter(Collision coll){
		if (coll.gameObject.tag != "TankBody") {
			addForce = false;
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			gameObject.transform.GetChild (2).gameObject.SetActive (false);
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			ExplosionRkt.SetActive (true);
			Destroy (gameObject, 2f);
		}

		if (coll.gameObject.tag == "TankBody") {

			addForce = false;
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			gameObject.transform.GetChild (2).gameObject.SetActive (false);
			coll.transform.parent.gameObject.transform.GetChild (1).gameObject.SetActive (true);
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			rb.detectCollisions = false;
			Destroy (gameObject);
		}




	}
	

}
