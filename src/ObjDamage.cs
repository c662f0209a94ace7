using UnityEngine;

/// <summary>
/// This component carries no logic of its own.
/// </summary>
public class ObjDamage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
