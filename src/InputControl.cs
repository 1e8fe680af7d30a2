using UnityEngine;

/// <summary>
/// Reads the player's keys once per frame: bullet time on a press of B, and zoom (right mouse),
/// use (F) and restart (R) for as long as their key is held.
/// </summary>
public class InputControl : MonoBehaviour
{
    public bool bulletTimePress;
    public bool zoomHold;
    public bool useHold;
    public bool restartHold;

    void Update()
    {
        bulletTimePress = Input.GetKeyDown(KeyCode.B);
        zoomHold = Input.GetKey(KeyCode.Mouse1);
        useHold = Input.GetKey(KeyCode.F);
        restartHold = Input.GetKey(KeyCode.R);
    }
}
