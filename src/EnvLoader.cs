using UnityEngine;

/// <summary>
///加载场景
/// </summary>
public class EnvLoader : MonoBehaviour
{
    /// <summary>
    /// Nothing in this class reads this field.
    /// </summary>
    public GameObject Environment;
    // Use this for initialization
    void Awake()
    {
     
    }

    // Update is called once per frame
    void Update()
    {

    }
}
