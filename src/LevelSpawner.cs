/*
 * Sets up the gameplay scene in Awake. It clears the level counters in Constants, then either
 * drops the selected character at a fixed point for the "shijian" free mode, or loads prefab
 * "lvl"+selectedLevel and spawns the player, enemies and gangsters from it. Reward, time and intro
 * text go to Hudscript and instructions. In free mode, Update watches KillEverything.diduizhi; at
 * 5 or more it spawns one weaker gangster per lvl21 entry near the player, then resets the
 * counter.
 */
using UnityEngine;

public class LevelSpawner : MonoBehaviour
{
	public static LevelSpawner Singleton = null;
	public GameObject[] Player;
	public GameObject Enemy;
	public GameObject Gangster;
	public GameObject EnemyJiangcha;
	public GameObject GangsterJiangcha;
	private LevelDetails levelDef;
	private Hudscript hud;
	public GameObject finish;
	public int selectedLevel;
	public instructions ins;
	public GameObject Liftables;
	// Use this for initialization
	void Awake ()
	{
		hud = FindObjectOfType<Hudscript> ();
		Constants.levelComplete = false;
		Constants.isEscapeLevel = false;
		finish.SetActive (false);
		Constants.enemiesKilled = 0;
		Constants.totalEnemies = 0;
		// The first instance claims the singleton.
		if (Singleton == null) {
			Singleton = this;
		}
		if (PlayerPrefs.GetString ("shijian") == "1") {
			// Player is indexed by Constants.selectedCharacter, so it needs an entry for every
			// character index.
			Player [Constants.selectedCharacter].SetActive (true);
			Player [Constants.selectedCharacter].transform.position = new Vector3 (188.78f, 10.57f, -293.94f);
		} else {
			Spawning ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (KillEverything.diduizhi >= 5) {
			Debug.Log ("刷怪");
			Pohuai ();
			KillEverything.diduizhi = 0;
		}
	}

	void Pohuai ()
	{
		
		// Always lvl21; only its gangster list is used, for the count, rotation and health.
		string levelName = "lvl" + 21;
		levelDef = Resources.Load<GameObject> ("LevelDetails/" + levelName).GetComponent<LevelDetails> ();
		int zhijian = 0;
		foreach (GangstersData gangster in levelDef.gangsters) {
			// The offset grows by 3 for each gangster. The first spawns at player x+3, z-3 as
			// "PEnemy3", the second at +6/-6 as "PEnemy6", so they form a diagonal line.
			zhijian += 3;
			GameObject gangstersInstance = Instantiate (GangsterJiangcha);
			gangstersInstance.transform.localPosition = new Vector3 (Player [Constants.selectedCharacter].transform.localPosition.x + zhijian,
				Player [Constants.selectedCharacter].transform.localPosition.y, Player [Constants.selectedCharacter].transform.localPosition.z - zhijian);
			gangstersInstance.transform.rotation = gangster.transform.rotation;
			gangstersInstance.GetComponent<HealthController> ().power = gangster.health;
			gangstersInstance.name = "PEnemy" + zhijian;
			// The agent is enabled only after the position is set.
			gangstersInstance.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
		}
	}

	void Spawning ()
	{
		levelDef = Resources.Load<GameObject> ("LevelDetails/" + "lvl" + Constants.selectedLevel).GetComponent<LevelDetails> ();
		Player [Constants.selectedCharacter].SetActive (true);
		Player [Constants.selectedCharacter].transform.position = levelDef.player.position;
		Player [Constants.selectedCharacter].transform.rotation = levelDef.player.rotation;
		// Counts both enemy lists together.
		Constants.totalEnemies = levelDef.enemies.Length + levelDef.gangsters.Length;
		hud.levelReward = levelDef.reward;
		// Adds the stored RoleTime seconds to the level timer; an unset key adds 0.
		hud.totalTime = levelDef.timer + PlayerPrefs.GetInt ("RoleTime");
		foreach (EnemyData enemy in levelDef.enemies) {
								GameObject enemyInstance = Instantiate (Enemy);
								enemyInstance.transform.position = enemy.transform.position;
								enemyInstance.transform.rotation = enemy.transform.rotation;
								enemyInstance.GetComponent<HealthController> ().power = enemy.health;
		}
		foreach (GangstersData gangster in levelDef.gangsters) {
								GameObject gangstersInstance = Instantiate (Gangster);
								gangstersInstance.transform.position = gangster.transform.position;
								gangstersInstance.transform.rotation = gangster.transform.rotation;
								gangstersInstance.GetComponent<HealthController> ().power = gangster.health;
		}
		// Without a finish in the level data, the finish object stays inactive from Awake.
		if (levelDef.finish != null) {
								finish.transform.position = levelDef.finish.position;
		finish.SetActive (true);
		}
		// instructions reads this after its 0.5 s start delay, so setting it during Awake is early
		// enough.
		ins.mainString = levelDef.mainString;			
	}
}
