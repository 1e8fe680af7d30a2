/*
 * Holds the weapon list, the current weapon's behaviour, a switching flag and weapon counts; no
 * logic.
 */
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
    public WeaponBehavior CurrentWeaponBehaviorComponent;
    public bool switching = false;
    public GameObject[] weaponOrder;
    public int totalWeapons;
    public int maxWeapons;
}
