using UnityEngine;

public class GangstersData : MonoBehaviour
{
    /// <summary>
    /// Holds a health value only. Start and Update are empty.
    /// </summary>
    public float health;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
