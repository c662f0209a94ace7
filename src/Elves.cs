/*
 * Drives companion creatures around the player, with behaviour chosen by ElvesType. Types 1 and 3
 * chase and damage the tagged enemy or a registered boss target, and type 2 stays near the player
 * and heals. Type 4 attacks the player while NPC.IsIronManNpc is set and turns into type 3 once
 * NPC.IsIronManNpcDeath is set. The boss target is a static field shared by every instance and set
 * through HousesObj, while HousesObjBool lets each instance stop attacking it. Enemy hits are
 * delayed through Invoke, while boss and type 4 damage build up from frame time.
 */
using UnityEngine;

public class Elves : MonoBehaviour
{
	public int ElvesType = 1;

	public GameObject obj;

	public float movementSpeed = 4f;

	private float ScopeDistance = 30f;

	private GameObject Player;

	private GameObject Enemy;

	private float ScopeJiaodu = 120f;

	private bool kaishi;

	/// <summary>
	/// Holds the first instance to wake; later instances do not replace it.
	/// </summary>
	public static Elves elvesins;

	public GameObject AttackSystem;

	public GameObject HitSystem;

	public GameObject ExplosionSystem;

	public GameObject CombustionSystem;

	public int Hp = 30;

	private HealthController hud;

	private Hudscript hud1;

	private Rigidbody rd;

	/// <summary>
	/// Static, so one HousesObj call retargets every companion at once.
	/// </summary>
	private static GameObject HousesBoss;

	/// <summary>
	/// While true this instance ignores HousesBoss and falls back to the tagged enemy or to
	/// following the player.
	/// </summary>
	private bool HousesBossBool;

	private Animator anim;

	public GameObject instance1;

	public GameObject instance2;

	public GameObject instance3;

	private float distanceE;

	private int index;

	/// <summary>
	/// Seconds counted while type 4 is within range of the player; reset after each hit.
	/// </summary>
	private float IronManTime;

	/// <summary>
	/// Seconds counted while attacking a target named "Head"; reset after each AttackHouses.
	/// </summary>
	private float AttackTime;

	private float PosX;

	private float PosZ;

	private void Awake()
	{
		if (elvesins == null)
		{
			elvesins = this;
		}
	}

	private void Start()
	{
		Player = GameObject.FindGameObjectWithTag("Player");
		// Every companion except type 4 starts 2 units above and 2 units along +z from the player.
		if (ElvesType != 4)
		{
			transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y + 2f, Player.transform.position.z + 2f);
		}
		hud = FindObjectOfType<HealthController>();
		hud1 = FindObjectOfType<Hudscript>();
		rd = GetComponent<Rigidbody>();
		anim = GetComponent<Animator>();
		// Types 1 to 3 get a health bar under the gameplay UI that follows obj; type 4 only gets
		// one when it converts.
		if (ElvesType == 1)
		{
			instance1 = Instantiate(Resources.Load<GameObject>("UI/ElvesBar"));
			instance1.transform.parent = hud1.gameplayUI.transform;
			instance1.GetComponent<HpFollow>().target = obj;
		}
		else if (ElvesType == 2)
		{
			instance2 = Instantiate(Resources.Load<GameObject>("UI/ElvesBar"));
			instance2.transform.parent = hud1.gameplayUI.transform;
			instance2.GetComponent<HpFollow>().target = obj;
		}
		else if (ElvesType == 3)
		{
			instance3 = Instantiate(Resources.Load<GameObject>("UI/ElvesBar"));
			instance3.transform.parent = hud1.gameplayUI.transform;
			instance3.GetComponent<HpFollow>().target = obj;
		}
	}

	private void Update()
	{
		if (ElvesType == 1 || ElvesType == 3)
		{
			// The enemy is looked up again every frame, so the target can change from frame to
			// frame.
			Enemy = GameObject.FindGameObjectWithTag("Enemy");
			if (Enemy != null)
			{
				// A registered boss still takes priority over a present enemy unless
				// HousesBossBool is set.
				if (HousesBoss != null && !HousesBossBool)
				{
					transform.LookAt(new Vector3(HousesBoss.transform.position.x, HousesBoss.transform.position.y + 1f, HousesBoss.transform.position.z + 2f));
					float bossDistance = Vector3.Distance(transform.position, HousesBoss.transform.position);
					float playerDistance = Vector3.Distance(transform.position, Player.transform.position);
					if (bossDistance >= 3f)
					{
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
					}
					// The boss is only attacked while this companion is within ScopeDistance (30)
					// of the player.
					if (playerDistance <= ScopeDistance)
					{
						CircleRange(HousesBoss, 0f, 20f);
					}
				}
				else
				{
					transform.LookAt(new Vector3(Enemy.transform.position.x, Enemy.transform.position.y + 2f, Enemy.transform.position.z + 2f));
					float enemyDistance = Vector3.Distance(transform.position, Enemy.transform.position);
					if (enemyDistance >= 3f)
					{
						transform.position += transform.forward * movementSpeed * Time.deltaTime;
					}
					// This runs every frame while an enemy exists; one AttackEnemy waits 0.5 s at a
					// time.
					CircleRange(Enemy, 0f, 20f);
				}
			}
			else if (HousesBoss != null && !HousesBossBool)
			{
				Debug.Log("=====");
				transform.LookAt(new Vector3(HousesBoss.transform.position.x, HousesBoss.transform.position.y + 1f, HousesBoss.transform.position.z + 2f));
				float bossDistance = Vector3.Distance(transform.position, HousesBoss.transform.position);
				float playerDistance = Vector3.Distance(transform.position, Player.transform.position);
				if (bossDistance >= 3f)
				{
					transform.position += transform.forward * movementSpeed * Time.deltaTime;
				}
				if (playerDistance <= ScopeDistance)
				{
					CircleRange(HousesBoss, 0f, 20f);
				}
			}
			else
			{
				// Neither an enemy nor an active boss is present, so the companion follows the
				// player and stops its attack effect.
				GetPos(Player);
				if (anim != null)
				{
					anim.SetBool("attack", false);
					anim.SetBool("run", true);
				}
				AttackSystem.GetComponent<ParticleSystem>().Stop();
				transform.LookAt(new Vector3(PosX, Player.transform.position.y + 2f, Player.transform.position.z + 2f));
				float playerDistance = Vector3.Distance(transform.position, Player.transform.position);
				// Holds position once within 7 units of the player.
				if (playerDistance >= 7f)
				{
					transform.position += transform.forward * movementSpeed * Time.deltaTime;
				}
			}
		}
		else if (ElvesType == 2)
		{
			transform.LookAt(new Vector3(Player.transform.position.x + 2f, Player.transform.position.y + 2f, Player.transform.position.z + 2f));
			float playerDistance = Vector3.Distance(transform.position, Player.transform.position);
			// The healer stops moving within 8 units and calls Treatment every frame.
			if (playerDistance >= 8f)
			{
				transform.position += transform.forward * movementSpeed * Time.deltaTime;
			}
			Treatment();
		}
		else
		{
			if (ElvesType != 4)
			{
				// Types other than 1 to 4 do nothing.
				return;
			}
			if (NPC.IsIronManNpc)
			{
				transform.LookAt(Player.transform.position);
				float playerDistance = Vector3.Distance(transform.position, Player.transform.position);
				if (playerDistance < 10f)
				{
					AttackSystem.GetComponent<ParticleSystem>().Play(true);
					IronManTime += Time.deltaTime;
					// Height is pinned at 12.57 while attacking.
					transform.position = new Vector3(transform.position.x, 12.57f, transform.position.z);
					anim.SetBool("attack", true);
					// Damage fires once more than 1 s has built up, so the player loses about 2
					// power per second in range.
					if (IronManTime > 1f)
					{
						Player.GetComponent<HealthController>().HealthDeduct(2f, string.Empty);
						IronManTime = 0f;
					}
				}
			}
			else if (!NPC.IsIronManNpc && NPC.IsIronManNpcDeath)
			{
				// Becoming type 3 means this branch runs only once; the PlayerPrefs flag records
				// the conversion.
				PlayerPrefs.SetInt("IronManElves", 1);
				ElvesType = 3;
				instance3 = Instantiate(Resources.Load<GameObject>("UI/ElvesBar"));
				instance3.transform.parent = hud1.gameplayUI.transform;
				instance3.GetComponent<HpFollow>().target = obj;
				Hudscript.inst.ElvesList.Add(gameObject);
			}
		}
	}

	public void CircleRange(GameObject Enemy, float minDistance, float maxDistance)
	{
		// A target named "Head" takes 0.5 damage per full second of built-up frame time; any other
		// target gets a delayed AttackEnemy.
		if (Enemy.name == "Head")
		{
			AttackSystem.GetComponent<ParticleSystem>().Play(true);
			AttackTime += Time.deltaTime;
			if (AttackTime >= 1f)
			{
				AttackHouses();
				AttackTime = 0f;
			}
		}
		else if (Enemy != null)
		{
			AttackSystem.GetComponent<ParticleSystem>().Play(true);
			if (anim != null)
			{
				anim.SetBool("attack", true);
			}
			if (!IsInvoking("AttackEnemy"))
			{
				// AttackEnemy hits whatever the Enemy field holds when it fires, which is the
				// tagged enemy and not necessarily the object passed in.
				Invoke("AttackEnemy", 0.5f);
			}
		}
	}

	private void AttackHouses()
	{
		if (HousesBoss != null)
		{
			if (anim != null)
			{
				anim.SetBool("attack", true);
			}
			HousesBoss.GetComponent<Houseshp>().HealthDeduct(0.5f, string.Empty);
		}
	}

	private void AttackEnemy()
	{
		// Targets already at zero power are skipped.
		if (Enemy != null && Enemy.GetComponent<HealthController>().power > 0f)
		{
			Enemy.GetComponent<HealthController>().HealthDeduct(50f, string.Empty);
		}
	}

	private void Treatment()
	{
		// Adds 30 in every frame the power is below 50: 45 becomes 75 in one frame, while 10
		// becomes 40 and then 70 over two frames.
		if (Player.GetComponent<HealthController>().power < 50f)
		{
			AttackSystem.GetComponent<ParticleSystem>().Play(true);
			Player.GetComponent<HealthController>().power += 30f;
			Player.GetComponent<HealthController>().HPobj.SetActive(true);
			// The player's HP object is shown now and hidden 2 s later by HpClose.
			Invoke("HpClose", 2f);
			hud1.UpdateHealthBar(Player.GetComponent<HealthController>().power);
		}
	}

	private void HpClose()
	{
		Player.GetComponent<HealthController>().HPobj.SetActive(false);
	}

	public void HousesObj(GameObject obj)
	{
		HousesBoss = obj;
		Debug.Log("攻击机器人" + HousesBoss);
	}

	public void HousesObjBool(bool IsLeave)
	{
		HousesBossBool = IsLeave;
		Debug.Log("攻击机器人" + IsLeave);
	}

	private void GetPos(GameObject obj)
	{
		// Type 1 follows at the player's x; type 3 trails at x - 5 for IronMan1, x - 4 for
		// IronMan2 and x - 3 for any other name. Other types leave PosX unchanged.
		if (ElvesType == 1)
		{
			PosX = obj.transform.position.x;
		}
		else if (ElvesType == 3)
		{
			if (gameObject.name == "IronMan1")
			{
				PosX = obj.transform.position.x - 5f;
			}
			else if (gameObject.name == "IronMan2")
			{
				PosX = obj.transform.position.x - 4f;
			}
			else
			{
				PosX = obj.transform.position.x - 3f;
			}
		}
	}
}
