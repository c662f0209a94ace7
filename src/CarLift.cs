using UnityEngine;

/// <summary>
/// The player's car lifting; ThrowingCarModule only finds it.
/// </summary>
public class CarLift : MonoBehaviour
{
}
