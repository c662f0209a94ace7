using UnityEngine;

/// <summary>
/// Empty component that adds no behaviour.
/// </summary>
public class IronMan : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
