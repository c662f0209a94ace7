using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class startLoading : MonoBehaviour
{
	public Image loadingBar;
	public Text loadingText;
	public Image imagebg;

	// Start is called before the first frame update
	void Start()
	{
		StartCoroutine(Wait());
	}

	// Update is called once per frame
	void Update()
	{
		// Spins the background at 200 degrees per second about z.
		imagebg.transform.Rotate(0, 0, Time.deltaTime * 200);
	}

	IEnumerator Wait()
	{
		// This wait uses scaled time, so a zero timeScale holds the loading screen.
		yield return new WaitForSeconds(3.0f);
		SceneManager.LoadScene("MenuScene");
	}


}
