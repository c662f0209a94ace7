/*
 * Blast volume that records whether the player is inside it and damages the enemies standing in
 * it.
 */
using UnityEngine;

public class EnemyExplosion : MonoBehaviour
{
    public bool isTrigger;
    public bool isEnemyTrigger;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
        }
        if (other.CompareTag("Enemy"))
        {
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Set on contact and never cleared here, so it tells whether the player has ever been
            // inside.
            isTrigger = true;
        }
        if (other.CompareTag("Enemy"))
        {
            // Runs every physics step of the stay; HealthController's one second hit cooldown
            // spaces these 150-point hits, while EnemyAiNew targets on layer 16 get no such
            // cooldown.
            other.GetComponent<HealthController>().HealthDeduct(150, string.Empty);//爆炸前必须判断是否在内部
        }
        if (other.gameObject.layer == 16)
        {
            other.GetComponent<EnemyAiNew>().HealthDeduct(150, string.Empty);//爆炸前必须判断是否在内部
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
        }
    }
}
