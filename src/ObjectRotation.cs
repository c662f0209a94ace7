/*
 * Spins the object about each enabled local axis at speed degrees per second, but only while
 * canMove is true.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour
{
    public float speed = 0.0f;
    public bool x = false;
    public bool y = false;
    public bool z = false;
    public bool canMove = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (canMove == true)
        {
            if (x == true)
            {
                // Each flagged axis gets its own Rotate call; with speed 90 and x and y both set,
                // the object turns 90 degrees per second about both.
                transform.Rotate(speed * Time.deltaTime, 0, 0);
            }
            if (y == true)
            {
                transform.Rotate(0, speed * Time.deltaTime, 0);
            }
            if (z == true)
            {
                transform.Rotate(0, 0, speed * Time.deltaTime);
            }
        }
    }
}
