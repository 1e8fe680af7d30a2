/*
 * Holds a zoom mode, both by default, and a reloading flag, and runs no code.
 */
using UnityEngine;

public class Ironsights : MonoBehaviour
{
    public enum zoomType
    {
        both,
        hold,
        toggle
    }
    public zoomType zoomMode = zoomType.both;
    public bool reloading = false;
}
