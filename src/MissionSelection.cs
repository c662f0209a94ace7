/*
 * Mission select screen. Awake reads the unlocked mission count from GameData. Each frame, the
 * script enables those mission buttons and backgrounds and hides their lock child. While the
 * screen is enabled, it blinks child 1 of each unlocked background every 0.5 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class MissionSelection : MonoBehaviour
{

	private int MissionOpen;
	public GameObject[] levelsContent;
	public GameObject[] BgContent;

	// Use this for initialization
	void Awake ()
	{
		MissionOpen = GameData.GetCurrentMission ();
	}

	// Update is called once per frame
	void Update ()
	{
		for (int i = 0; i < MissionOpen; i++) {
			levelsContent [i].gameObject.transform.GetComponent<Button> ().interactable = true;
			BgContent [i].SetActive (true);
			levelsContent [i].transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	void OnEnable ()
	{
		// CancelInvoke in OnDisable stops this, so re-enabling the screen starts one repeat rather
		// than stacking them.
		InvokeRepeating ("ShowWord", 0.1f, 0.5f);
	}

	void OnDisable ()
	{
		CancelInvoke ();
	}

	public void ShowWord ()
	{
		for (int i = 0; i < MissionOpen; i++) {
			if (BgContent [i].transform.GetChild (1).gameObject.activeInHierarchy) {
				BgContent [i].transform.GetChild (1).gameObject.SetActive (false);
			} else {
				BgContent [i].transform.GetChild (1).gameObject.SetActive (true);
			}
		}
	}
}
