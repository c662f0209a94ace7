using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class LookAtCamera : MonoBehaviour
{
	public GameObject Player;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.LookAt (Player.transform.position);
		// A new coroutine starts every frame. From about 3 s on, one finishes each frame and
		// lowers the field of view by 1 until it reaches 2.
		StartCoroutine (zoom ());
	}

	IEnumerator zoom ()
	{
		yield return new WaitForSeconds (3.0f);
		if (GetComponent<Camera> ().fieldOfView > 2) {
			GetComponent<Camera> ().fieldOfView--;
		} 
	}
	
}
