/*
 * Carries one public reticle texture and runs no code of its own.
 */
using UnityEngine;

public class AmmoPickup : MonoBehaviour
{
    public Texture2D ammoPickupReticle;
}
