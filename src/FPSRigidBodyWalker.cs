/*
 * Public movement flags and numbers that start at false or zero. The component runs no code, so
 * they change only when another script writes them.
 */
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
    public bool proneMove = false;
    public bool hideWeapon = false;
    public bool holdingObject = false;
    public bool canRun = false;
    public bool cancelSprint = false;
    public bool holdingBreath = false;
    public bool drowning = false;
    public float inputX = 0f;
    public float inputY = 0f;
    public float sprintStopTime = 0f;
    public float playerHeightMod = 0f;
}
