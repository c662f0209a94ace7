/*
 * Drives the main menu. It switches panels for player, mission and level selection, exit
 * confirmation, achievements and daily check-in, and updates the coin label and loading spinner
 * each frame. Banner and interstitial ads go through Android_Unity_Ads unless PaymentSuccess is
 * "100". The two play modes split at the xuanze chooser: Renwu stores shijian "0" and opens
 * missions, while pohuai stores "1" and goes straight to the loading scene, which LevelSpawner
 * reads. Handlers call MenuBtnsEnable to hide the main buttons while another panel is open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Menu : MonoBehaviour
{

	//holders for non-main-menu screens
	public GameObject menuBG,
		loadingPanel,
		exitScreen,
		MissionSelectionScreen,
		LevelSelectionScreen,
		PlayerSelectionScreen,
		title,
		playBtn,
		xuanze,
		AchievementPlane,
		DailyCheckPlane;
	public Image loadingBar, loadingzhuan;
	public Text loadingText;
	public AudioSource BGMusic, ButtonClickSound;
	//array to store the menu buttons
	public GameObject[] menuBtns;
	public Text Wallet;
	public GameObject Mission1, Mission2, Mission3, Mission4;



	// Use this for initialization
	void Start ()
	{
		// Hides the loading panel after 2 s; back presses reuse the same coroutine.
		StartCoroutine (loadingDisableWait ());
		Time.timeScale = 1.0f;
		// P1 is set to 1 on every menu start.
		PlayerPrefs.SetInt ("P1", 1);
		// The title and play button pulse between normal scale and 1.2 every 0.5 s, ping-ponging
		// with no end.
		LeanTween.scaleX (title, 1.2f, 0.5f).setLoopPingPong ();
		LeanTween.scaleY (title, 1.2f, 0.5f).setLoopPingPong ();
		LeanTween.scaleX (playBtn, 1.2f, 0.5f).setLoopPingPong ();
		LeanTween.scaleY (playBtn, 1.2f, 0.5f).setLoopPingPong ();

	}

	// Update is called once per frame
	void Update ()
	{
		// Polled every frame, so coin changes made on other panels show up without an explicit
		// refresh.
		Wallet.text = " " + GameData.GetRewardCoin ().ToString ();
		loadingzhuan.transform.Rotate (0, 0, Time.deltaTime * 200);	
	}

	public void OnPlayBtnPressed ()
	{

		// Ads are skipped only when the stored string is exactly "100".
		if (PlayerPrefs.GetString ("PaymentSuccess") != "100") {
			Android_Unity_Ads.HengFuShow (1);
			Debug.Log ("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
		}
		ButtonClickSound.Play ();
		MenuBtnsEnable (false);
		menuBG.SetActive (false);
		PlayerSelectionScreen.SetActive (true);
	}

	/// <summary>
	/// The panel string names the screen being left. An unmatched string still shows the loading
	/// panel but changes no other screen.
	/// </summary>
	public void OnBackBtnPressed (string panel)
	{
		ButtonClickSound.Play ();

		loadingPanel.SetActive (true);
		StartCoroutine (loadingDisableWait ());
		if (panel == "PlayerSelection") {
			
			
			PlayerSelectionScreen.SetActive (false);
			MenuBtnsEnable (true);
			menuBG.SetActive (true);
			Android_Unity_Ads.HengFuClose (1);
		} else if (panel == "MissionSelection") {
			
			
			MissionSelectionScreen.SetActive (false);
			xuanze.SetActive (true);
			Android_Unity_Ads.HengFuClose (1);
		} else if (panel == "LevelSelection") {
			
			LevelSelectionScreen.SetActive (false);
			MissionSelectionScreen.SetActive (true);
			Android_Unity_Ads.HengFuClose (1);
			if (PlayerPrefs.GetString ("PaymentSuccess") != "100") {
				// The interstitial id is set before ChaPingShow; chengjiu uses 1000 instead.
				Android_Unity_Ads.ChaPing_Id = 1001;
				Android_Unity_Ads.ChaPingShow ();
				Debug.Log ("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
			}
		} else if (panel == "pohuai") {
			Android_Unity_Ads.HengFuClose (1);
			xuanze.SetActive (false);
			PlayerSelectionScreen.SetActive (true);

		}
	}

	//pause for 2 seconds on loading panel, then disable the loading panel
	IEnumerator loadingDisableWait ()
	{
		yield return new WaitForSeconds (2);
		// Resets the bar so the next showing of the loading panel starts empty.
		loadingBar.fillAmount = 0;
		loadingPanel.SetActive (false);
	}

	public void OnExitPressed ()
	{
		ButtonClickSound.Play ();

		MenuBtnsEnable (false);
		exitScreen.SetActive (true);
	}

	//quit the game
	public void OnExitYes ()
	{
		Application.Quit ();
	}

	//don't quit the game
	public void OnExitNo ()
	{
		exitScreen.SetActive (false);
		MenuBtnsEnable (true);
	}

	public void OnRateUs ()
	{
	}

	public void MoreApps ()
	{
		Application.OpenURL ("");
	}

	//switch the menu buttons' active state
	public void MenuBtnsEnable (bool value)
	{
		foreach (GameObject menuBtn in menuBtns) {
			menuBtn.SetActive (value);
		}
	}

	//select missions to enter the level selection screen
	public void OnMissionPressed (int value)
	{
		// Values 1 to 4 open the matching mission's level panel; any other value opens
		// LevelSelectionScreen with no mission panel active.
		Constants.selectedMission = value;

		LevelSelectionScreen.SetActive (true);
		if (PlayerPrefs.GetString ("PaymentSuccess") != "100") {
			Android_Unity_Ads.HengFuClose (1);
			Android_Unity_Ads.HengFuShow (1);
		}

		MissionSelectionScreen.SetActive (false);
		if (value == 1) {
			Mission1.SetActive (true);
		} else if (value == 2) {
			Mission2.SetActive (true);
		} else if (value == 3) {
			Mission3.SetActive (true);
		} else if (value == 4) {
			Mission4.SetActive (true);
		}
	}

	public void Renwu ()
	{
		if (PlayerPrefs.GetString ("PaymentSuccess") != "100") {
			Android_Unity_Ads.HengFuClose (1);
			Android_Unity_Ads.ChaPing_Id = 1001;
			Android_Unity_Ads.ChaPingShow ();
			Debug.Log ("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
			Android_Unity_Ads.HengFuShow (1);
		}
		MissionSelectionScreen.SetActive (true);
		xuanze.SetActive (false);
		// Marks mission mode, so LevelSpawner spawns from level data instead of the free-mode
		// point.
		PlayerPrefs.SetString ("shijian", "0");

	}

	public void pohuai ()
	{
		// Free mode skips mission and level selection and loads the scene at once.
		PlayerPrefs.SetString ("shijian", "1");
		SceneManager.LoadScene ("LoadingScene");
	}

	public void chengjiu ()
	{
		AchievementPlane.SetActive (true);
		if (PlayerPrefs.GetString ("PaymentSuccess") != "100") {
			Android_Unity_Ads.ChaPing_Id = 1000;
			Android_Unity_Ads.ChaPingShow ();
			Debug.Log ("ChaPingId..........." + Android_Unity_Ads.ChaPing_Id);
		}
	}

	public void chengjiuClose ()
	{
		AchievementPlane.SetActive (false);
	}


	//签到
	public void OnDailyCheck ()
	{
		DailyCheckPlane.SetActive (true);
	}
}
