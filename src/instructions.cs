/*
 * Types each intro line into the text letter by letter, starting a new line every 7 s. Afterwards
 * it hides the text panel, shows the game screen and controls, and enables every EnemyAI found in
 * Start, along with its NavMeshAgent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class instructions : MonoBehaviour
{
	public string[] mainString;
	public Text text;
	public GameObject gamescreen, controlFreakUI;
	EnemyAI[] enemies;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (displayInstructions ());
		// Collected once, so EnemyAI objects created later are not enabled here.
		enemies = FindObjectsOfType (typeof(EnemyAI)) as EnemyAI[];
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public IEnumerator displayInstructions ()
	{
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < mainString.Length; i++) {
			// The typing coroutine is not awaited. A line over 140 characters (7 s at 0.05 s per
			// character) is still typing when the next line starts.
			StartCoroutine (traverse (mainString [i]));
			yield return new WaitForSeconds (7.0f);
		}
		text.transform.parent.gameObject.SetActive (false);
		gamescreen.SetActive (true);
		controlFreakUI.SetActive (true);
		foreach (EnemyAI enemy in enemies) {
			enemy.enabled = true;
			enemy.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
		}
	}

	public IEnumerator traverse (string str)
	{
		string temp = string.Empty;
		for (int i = 0; i < str.Length; i++) {
			temp = temp + str [i];
			text.text = temp;
			yield return new WaitForSeconds (0.05f);
		}
	}
}
