/*
 * Weapon settings and state as plain public fields. Flags start false and timings zero; the clip
 * counts stay zero until set, as Level sets both to 30. It runs no code.
 */
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
    public bool canZoom = false;
    public bool unarmed = false;
    public bool showAimingCrosshair = false;
    public bool lastReload = false;
    public bool addsToTotalWeaps = false;
    public bool haveWeapon = false;
    public bool dropWillDupe = false;
    public float meleeSwingDelay = 0f;
    public float reloadLastStartTime = 0f;
    public float reloadLastTime = 0f;
    public int bulletsPerClip;
    public int bulletsToReload;
}
