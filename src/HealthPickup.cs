using UnityEngine;

/// <summary>
/// Heals the player by healthToAdd when used, and is removed.
/// </summary>
public class HealthPickup : MonoBehaviour
{
    public Texture2D healthPickupReticle;
    public float healthToAdd = 25f;

    void PickUpItem()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>().HealPlayer(healthToAdd);
        Destroy(gameObject);
    }
}
