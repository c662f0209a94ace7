/*
 * Tracks a boss's health: Start records the starting power, and each HealthDeduct lowers it,
 * redraws the bar as the remaining fraction, and destroys the object at zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss's health. It is destroyed when power reaches 0.
/// </summary>
public class Houseshp : MonoBehaviour
{
	public float power = 100f;
	public GameObject healthBar;
	float total_power;

	void Start ()
	{
		total_power = power;
	}

	public void HealthDeduct (float damage, string r = "")
	{
		power -= damage;
		if (healthBar.GetComponent<Image> () != null) {
			healthBar.GetComponent<Image> ().fillAmount = power / total_power;
		} else {
			healthBar.transform.localScale = new Vector3 (power / total_power, 1.0098f, 1.0098f);
		}
		if (power <= 0) {
			Destroy (gameObject);
		}
	}
}
