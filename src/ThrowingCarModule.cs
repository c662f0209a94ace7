/*
 * Turns a car into a weapon once thisCarIsThrown is set elsewhere. The next Update enables the
 * enemyKiller box collider and starts a 1.5-second delay before showing Fire and playing the
 * explosion; PlayOnce makes this happen only once.
 */
using UnityEngine;
using System.Collections;

public class ThrowingCarModule : MonoBehaviour
{
    public GameObject Fire;
    public GameObject enemyKiller;

    CarLift carLift;
    public bool thisCarIsThrown;
    public AudioSource explosion;

    bool PlayOnce;

    // Start is called before the first frame update
    void Start()
    {
        carLift = FindObjectOfType<CarLift>();
    }

    // Update is called once per frame
    void Update()
    {
        if (thisCarIsThrown && !PlayOnce)
        {
            StartCoroutine(wait());
            enemyKiller.GetComponent<BoxCollider>().enabled = true;
            PlayOnce = true;
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy") && thisCarIsThrown)
        {
            Debug.Log("1");
            // Each enemy that enters the trigger while the car is thrown loses 100.
            other.GetComponent<HealthController>().HealthDeduct(100);
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.5f);
        Fire.SetActive(true);
        explosion.Play();
    }
}
