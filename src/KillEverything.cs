/*
 * A trigger that hurts whatever enters it. Objects tagged Enemy lose health, and the amount
 * depends on the selected character and on whether any of four PlayerPrefs power flags is set;
 * each enemy hit then advances the glove durability counter on Hudscript. Objects on layers 14 and
 * 16 lose a flat 100. Cars are swapped for their destruction prefab with an explosion sound. In
 * the "shijian" mode each car also adds 0.5 to the static counters, which LevelSpawner polls to
 * spawn extra gangsters.
 */
using UnityEngine;

public class KillEverything : MonoBehaviour
{
	
	public AudioSource CarExplosion;
	/// <summary>
	/// The first instance to run Start claims this, and later instances leave it unchanged.
	/// </summary>
	public static KillEverything ins = null;
	/// <summary>
	/// LevelSpawner.Update spawns a wave at 5 or more and then resets this to 0, so at 0.5 per car
	/// a wave comes every ten cars. diduizhi_1 grows by the same steps but is not reset in the
	/// shown code.
	/// </summary>
	public static float diduizhi = 0;
	public static float diduizhi_1;
	// Use this for initialization
	void Start ()
	{
		if(ins == null)
		{
			ins = this;
		}
		// Runs on every instance's Start, not only the one stored in ins, so any new instance
		// clears the car count.
		diduizhi = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Each enabled glove flag adds 1, or 0.5 when its double flag is set, so one hit can add
	/// several steps. At 150 or more the gloves are destroyed and the counter restarts.
	/// </summary>
	void Durable ()
	{
		if (PlayerPrefs.GetInt ("Ordinary") == 1) {
			if (PlayerPrefs.GetInt ("Putongdouble") == 1) {
				Hudscript.durableIndex += 0.5f;
			} else {
				Hudscript.durableIndex = Hudscript.durableIndex + 1;
			}
			Hudscript.inst.durableNumberPanel.SetActive (true);
			// Shows the float directly, for example 3.5 after a halved step gives "3.5/150".
			Hudscript.inst.durableNumberText.text = Hudscript.durableIndex.ToString () + "/150";
		}
		if (PlayerPrefs.GetInt ("QuantaoThunder") == 1) {
			if (PlayerPrefs.GetInt ("Leidouble") == 1) {
				Hudscript.durableIndex += 0.5f;
			} else {
				Hudscript.durableIndex = Hudscript.durableIndex + 1;
			}
			Hudscript.inst.durableNumberPanel.SetActive (true);
			Hudscript.inst.durableNumberText.text = Hudscript.durableIndex.ToString () + "/150";
		}
		if (PlayerPrefs.GetInt ("QuantaoTreatment") == 1) {
			if (PlayerPrefs.GetInt ("Zhiliaodouble") == 1) {
				Hudscript.durableIndex += 0.5f;
			} else {
				Hudscript.durableIndex = Hudscript.durableIndex + 1;
			}
			Hudscript.inst.durableNumberPanel.SetActive (true);
			Hudscript.inst.durableNumberText.text = Hudscript.durableIndex.ToString () + "/150";
		}
		if (PlayerPrefs.GetInt ("QuantaoFire") == 1) {
			if (PlayerPrefs.GetInt ("Huodouble") == 1) {
				Hudscript.durableIndex += 0.5f;
			} else {
				Hudscript.durableIndex = Hudscript.durableIndex + 1;
			}
			Hudscript.inst.durableNumberPanel.SetActive (true);
			Hudscript.inst.durableNumberText.text = Hudscript.durableIndex.ToString () + "/150";
		}
		// Checked only after all four increments have been applied, so it may pass 150.
		if (Hudscript.durableIndex >= 150) {
			Hudscript.inst.quantaoDestroy ();
			Hudscript.durableIndex = 0;
			Hudscript.inst.durableNumberPanel.SetActive (false);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		
		if (other.CompareTag ("Enemy")) {
			Debug.LogError ("Enemy detected");
			// Boosted damage is 90, 170 or 120 for character 1, character 2 or any other; the
			// plain values are 20 lower: 70, 150 or 100.
			if (PlayerPrefs.GetInt ("Ordinary") == 1 || PlayerPrefs.GetInt ("Ultimate") == 1 || PlayerPrefs.GetInt ("UltimateIndex") == 1 || PlayerPrefs.GetInt ("3Ultimate") == 1) {
				if (Constants.selectedCharacter == 1) {
					other.GetComponent<HealthController> ().HealthDeduct (90f, "Enemy");
				} else if (Constants.selectedCharacter == 2) {
					other.GetComponent<HealthController> ().HealthDeduct (170f, "Enemy");
				} else {
					other.GetComponent<HealthController> ().HealthDeduct (120f, "Enemy");
				}

			} else {
				if (Constants.selectedCharacter == 1) {
					other.GetComponent<HealthController> ().HealthDeduct (70f, "Enemy");
				} else if (Constants.selectedCharacter == 2) {
					other.GetComponent<HealthController> ().HealthDeduct (150f, "Enemy");
				} else {
					other.GetComponent<HealthController> ().HealthDeduct (100f, "Enemy");
				}
			}
			// Durability advances only on Enemy hits, after the damage is applied.
			Durable ();
		}

		if (other.gameObject.layer == 14) {
			other.GetComponent<NPC> ().HealthDeduct (100f, string.Empty);

		}
		// On layer 16 the object's exact name picks the component, and everything not named
		// NpcDeformed is treated as EnemyAiNew.
		if (other.gameObject.layer == 16) {
			if (other.name == "NpcDeformed") {
				other.GetComponent<NpcDeformed> ().HealthDeduct (100f, string.Empty);
			} else {
				other.GetComponent<EnemyAiNew> ().HealthDeduct (100f, string.Empty);
			}

		}

		if (other.CompareTag ("Car")) {
			// Compared as a string; Menu.pohuai stores "1" and Menu.Renwu stores "0".
			if (PlayerPrefs.GetString ("shijian") == "1") {
				diduizhi += 0.5f;
				diduizhi_1 += 0.5f;
			} 
				Debug.LogError ("Car detected"+diduizhi);
				// The prefab takes the car's pose before the car itself is destroyed.
				Instantiate (other.GetComponent<NavMeshMovementTraffic> ().DestructionPrefab, other.transform.position, other.transform.rotation);
				CarExplosion.Play ();
				Destroy (other.gameObject);
		}
	}
}
