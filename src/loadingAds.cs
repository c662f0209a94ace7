/*
 * Start and Update are empty, so the component adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loadingAds : MonoBehaviour
{



	void Start ()
	{

	}

	void Update ()
	{

	}
}
