/*
 * Level select screen: it reads the unlocked level count from GameData, marks the newest unlocked
 * level, unlocks buttons each frame, and LevelSelect stores the choice before loading the loading
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelIndex : MonoBehaviour
{
		public GameObject[] levels;
		private int levelsOpen;
	
		void Start ()
		{
				levelsOpen = GameData.GetCurrentLevel ();
		// Expects levelsOpen to be between 1 and levels.Length. Child 0 highlights the newest
		// unlocked level.
		levels[levelsOpen-1].transform.GetChild(0).gameObject.SetActive(true);
		}

		void Update ()
		{
				for (int i = 0; i < levelsOpen; i++)
				{
                    levels [i].GetComponent<Button> ().interactable = true;
						// Child 1 of each unlocked level is hidden.
						levels [i].transform.GetChild (1).gameObject.SetActive (false);
				}		
		}

		public void LevelSelect (int value)
		{
		
				Constants.selectedLevel = value;
				SceneManager.LoadScene ("LoadingScene");
        Android_Unity_Ads.HengFuClose(1);
		}
	
}
