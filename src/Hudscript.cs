using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay HUD: health bar, glove panel, wear counter, timer and the level's end panels.
/// </summary>
public class Hudscript : MonoBehaviour
{
	public static Hudscript inst;
	public static int quantaoID;
	public static float durableIndex;
	public static int hujiaIndex;
	public static int TrueDie;

	public bool specialAttackPressed;
	public GameObject QuantaoPanel, QuantaoPanelContent;
	public GameObject[] SelectImage;
	public List<GameObject> ElvesList = new List<GameObject> ();
	public GameObject durableNumberPanel;
	public Text durableNumberText;
	public GameObject gameplayUI, controlFreakUI;
	public GameObject levelCompletePanel, levelFailedPanel;
	public Image healthBar;
	public bool isLevelEnd;
	public int reward, levelReward;
	public Text rewardText;
	public bool TreeAttackBool, TreeExplosion;
	// Seconds left; set by LevelSpawner, and a level without a timer leaves it at 0.
	public float totalTime;
	HealthController player;
	float startPower;

	void Awake ()
	{
		inst = this;
	}

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<HealthController> ();
		startPower = player.power;
	}

	void Update ()
	{
		if (totalTime > 0 && !Constants.levelComplete) {
			totalTime -= Time.deltaTime;
			// Time up fails the level as the player's death does.
			if (totalTime <= 0) {
				Constants.levelComplete = true;
				player.StartCoroutine ("PlayerGap");
			}
		}
	}

	public void LevelComplete ()
	{
		levelCompletePanel.SetActive (true);
		rewardText.text = reward.ToString ();
		GameData.SetRewardCoin (GameData.GetRewardCoin () + levelReward);
		// Finishing the newest open level opens the next; every fifth level opens the next mission.
		if (Constants.selectedLevel == GameData.GetCurrentLevel ()) {
			GameData.SetCurrentLevel (Constants.selectedLevel + 1);
			if (Constants.selectedLevel % 5 == 0) {
				GameData.SetCurrentMission (Constants.selectedLevel / 5 + 1);
			}
		}
	}

	public void LevelFailed ()
	{
		levelFailedPanel.SetActive (true);
	}

	public void UpdateHealthBar (float power)
	{
		healthBar.fillAmount = power / startPower;
	}

	// The worn gloves break.
	public void quantaoDestroy ()
	{
		PlayerPrefs.SetInt ("Ordinary", 0);
		PlayerPrefs.SetInt ("QuantaoThunder", 0);
		PlayerPrefs.SetInt ("QuantaoTreatment", 0);
		PlayerPrefs.SetInt ("QuantaoFire", 0);
		PlayerPrefs.SetInt ("QuantaoArmor", 0);
	}
}
