using UnityEngine;

/// <summary>
/// Gives the player the weapon at weaponNumber in its weapon order when used.
/// </summary>
public class WeaponPickup : MonoBehaviour
{
    public int weaponNumber;
    public Texture2D weaponPickupReticle;
    public bool removeOnUse = true;

    void PickUpItem()
    {
        PlayerWeapons playerWeapons = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>().PlayerWeaponsComponent;
        WeaponBehavior weapon = playerWeapons.weaponOrder[weaponNumber].GetComponent<WeaponBehavior>();
        if (weapon.addsToTotalWeaps && !weapon.haveWeapon) {
            playerWeapons.totalWeapons++;
        }
        weapon.haveWeapon = true;
        if (removeOnUse) {
            Destroy(gameObject);
        }
    }
}
