/*
 * Launches a projectile with one forward push on spawn and removes it after one second. On any
 * collision, it spawns the explosion prefab at the contact point and destroys itself.
 */
using System;
using UnityEngine;
[System.Serializable]
public class Bullet_script : MonoBehaviour {
    
    public GameObject explosion_Prefab;
    
    public virtual void Start() {
        this.GetComponent<Rigidbody>().AddRelativeForce((Vector3.forward * 50));
        // The string must match the DestroyObject method name, or the timed removal silently
        // stops.
        this.Invoke("DestroyObject", 1);
    }
    
    public virtual void OnCollisionEnter(Collision collision) {
        foreach (ContactPoint contact in collision.contacts)
        {
            if(contact.otherCollider.tag.Equals("Player") || contact.otherCollider.tag.Equals("MainCamera"))
            {
                print("target hited");
            }
            Instantiate(explosion_Prefab, contact.point, this.transform.rotation);
            // Destruction is deferred to the end of the frame, so later contacts still each spawn
            // an explosion.
            Destroy(this.gameObject);
        }
    }
    
    public virtual void DestroyObject() {
        Destroy(this.gameObject);
    }
}
