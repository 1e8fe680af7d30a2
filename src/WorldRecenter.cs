/*
 * Has no fields or methods, though GetComponent can still find it.
 */
using UnityEngine;

public class WorldRecenter : MonoBehaviour
{
}
