using UnityEngine;

/// <summary>
/// A traffic car. DestructionPrefab is the wreck left when it is punched.
/// </summary>
public class NavMeshMovementTraffic : MonoBehaviour
{
	public GameObject DestructionPrefab;
}
