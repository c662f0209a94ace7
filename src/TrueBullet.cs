/*
 * Moves a projectile 60 units per second along a course chosen by its object name, and destroys it
 * after 10 seconds. Zibaozidan homes on an Enemy-tagged object, Houseszidan flies to where the
 * player stood at Start, and any other name homes on the player; both homing targets are raised by
 * 1 on y. On contact it damages the player or an enemy, and it destroys itself unless it hit
 * something named TreeEnemy.
 */
using UnityEngine;

public class TrueBullet : MonoBehaviour
{
    private GameObject Player;
    private GameObject EnemyObj;

    private bool Turebool;
    private Transform pos;

    private float x;//玩家坐标
    private float y;
    private float z;


    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        Destroy(gameObject, 10f);
        // Copied once, so Houseszidan aims at this fixed point even after the player moves.
        x = Player.transform.position.x;
        y = Player.transform.position.y;
        z = Player.transform.position.z;
    }

    // Update is called once per frame
    void Update()
    {
        // If no Enemy-tagged object exists, a Zibaozidan does not move that frame.
        EnemyObj = GameObject.FindGameObjectWithTag("Enemy");
        if (EnemyObj != null && gameObject.name == "Zibaozidan")
        {
            // Once set, this stays true and selects the lower enemy damage below.
            Turebool = true;
            transform.LookAt(new Vector3(EnemyObj.transform.position.x, EnemyObj.transform.position.y + 1, EnemyObj.transform.position.z));
            transform.position += transform.forward * 60 * Time.deltaTime;
        }
        if (gameObject.name != "Zibaozidan" && gameObject.name != "Houseszidan")
        {
            transform.LookAt(new Vector3(Player.transform.position.x, Player.transform.position.y + 1, Player.transform.position.z));
            transform.position += transform.forward * 60 * Time.deltaTime;
        }

        if (gameObject.name == "Houseszidan")
        {
            transform.LookAt(new Vector3(x, y, z));
            transform.position += transform.forward * 60 * Time.deltaTime;
        }

    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            // Damage goes to the Player found at Start, not to a component read from other.
            Player.GetComponent<HealthController>().HealthDeduct(2);
        }
        else if (other.CompareTag("Enemy"))
        {
            // Example: a Zibaozidan that has locked on deals 20 to an enemy; any other projectile
            // deals 50.
            if (Turebool)
            {
                other.GetComponent<HealthController>().HealthDeduct(20);
            }
            else
            {
                other.GetComponent<HealthController>().HealthDeduct(50);
            }

        }

        if (other.name != "TreeEnemy")
        {
            Destroy(this.gameObject);
        }


    }
}
