using UnityEngine;

/// <summary>
/// Its array order becomes the NpcDeformed patrol order.
/// </summary>
public class ObjPos : MonoBehaviour
{
    public GameObject[] ObjPospos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
