using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A companion's HP bar. It follows its target and goes away once the target is gone.
/// </summary>
public class HpFollow : MonoBehaviour
{
	public GameObject target;
	public Image imagebar;
	// The first bar to wake.
	public static HpFollow hpFollowunis;

	void Awake ()
	{
		if (hpFollowunis == null) {
			hpFollowunis = this;
		}
	}

	void Update ()
	{
		if (target == null) {
			Destroy (gameObject);
			return;
		}
		transform.position = target.transform.position + Vector3.up;
	}
}
