/*
 * Holds three shared static values, a flag and two counters, and runs no code.
 */
using UnityEngine;

public class EnemiesSpawningScript : MonoBehaviour
{
    public static bool addTruckEnemies = false;
    public static int destroyesTanks = 0;
    public static int TotalNumberOfTanksDestroyed = 0;
}
