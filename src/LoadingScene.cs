using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
	//	proceed for loading level
	public Image loadingBar, imagebg;
	public Text percentage;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (wait ());
		// WaitForSeconds uses scaled time, so a timeScale of 0 left over from a pause would keep
		// wait from finishing.
		Time.timeScale = 1.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		imagebg.transform.Rotate (0, 0, Time.deltaTime * 200);
	}

	IEnumerator wait ()
	{
		// Fixed 3 s delay, then a synchronous load.
		yield return new WaitForSeconds (3);
		SceneManager.LoadScene ("GamePlay");
	}
}
