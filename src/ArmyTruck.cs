/*
 * Drives a truck toward the object tagged Player until it is within 40 units, then stops it,
 * releases its soldiers and signals the spawner; a rocket hit wrecks it instead. Update moves it
 * only while no flag blocks it, and the collision handler sets isDestroyed once, so the kill
 * counters rise by one per truck.
 */
using UnityEngine;

public class ArmyTruck : MonoBehaviour {

    GameObject player;
    public GameObject[] soldiers;
    Vector3 targetDir;
    float distanceFromPlayer;
    bool isMove;
    bool isDestroyed;
    bool unloaded;

    void Start()
    {
        unloaded = false;
        isDestroyed = false;
        isMove = true;
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        if (isMove == true && !isDestroyed && !unloaded)
        {
            TruckMovement();
        }
    }

    void TruckMovement()
    {
        distanceFromPlayer = Vector3.Distance(player.transform.position, this.transform.position);
        // Once the truck is closer than 40 units it stops for good, because unloaded makes Update
        // skip this method from the next frame on. The turn and step below still run once this
        // frame.
        if (distanceFromPlayer < 40)
        {
            this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
            isMove = false;

            // Indices 0 to 5 are read, so soldiers needs at least six entries. Clearing the parent
            // leaves each soldier in the scene instead of moving with the truck.
            soldiers[0].transform.parent = null;
            soldiers[1].transform.parent = null;
            soldiers[2].transform.parent = null;
            soldiers[3].transform.parent = null;
            soldiers[4].transform.parent = null;
            soldiers[5].transform.parent = null;
            unloaded = true;
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            EnemiesSpawningScript.addTruckEnemies = true;
        }

        targetDir = player.transform.position - transform.position;

        // The turn limit is 0.7 radians per frame at normal time scale, not per second, so the
        // turning rate rises with frame rate.
        Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, 0.7f * Time.timeScale, 0.0f);

        Debug.DrawRay(transform.position, newDir, Color.red);

        transform.rotation = Quaternion.LookRotation(newDir);

        // Speed is 2 units per second, which at 60 frames per second is about 0.033 units a frame.
        transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 2 * Time.deltaTime);
    }

    void OnCollisionEnter(Collision coll)
    {
        // The isDestroyed check means a second rocket hit during the three-second delay counts
        // nothing.
        if (coll.gameObject.tag == "rocket" && !isDestroyed)
        {
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
            isDestroyed = true;
            EnemiesSpawningScript.destroyesTanks++;
            EnemiesSpawningScript.TotalNumberOfTanksDestroyed++;
            Destroy(this.gameObject, 3.0f);
        }
    }
}
