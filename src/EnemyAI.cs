/*
 * Chases and attacks the player on a NavMesh. Once the player comes within followThreshold,
 * isAlert latches and the agent keeps pathing to the player, running while farther than
 * attackThreshold and attacking inside it. The isAttacking flag limits attacks to one per second,
 * and the public collider methods switch the limb colliders on and off.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
	public GameObject L_Arm;

	public GameObject R_Arm;

	public GameObject Leg;

	private Transform Player;

	private Animator anim;

	private NavMeshAgent navComponent;

	public float followThreshold;

	public float attackThreshold;

	public bool isAlert;

	public GameObject bloodSplashEffect;

	public Transform mouth;

	public float fwdSpeed = 5f;

	public bool isAttacking = true;

	private AnimatorStateInfo animatorInfo;

	private float distanceE;

	private void Start()
	{
		anim = GetComponent<Animator>();
		navComponent = GetComponent<NavMeshAgent>();
		Player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	private void Update()
	{
		Vector3 toPlayer = Player.transform.position - transform.position;
		distanceE = Vector3.Distance(Player.transform.position, transform.position);
		if (distanceE < followThreshold || isAlert)
		{
			// Nothing here clears isAlert, so the chase goes on at any distance once started.
			isAlert = true;
			toPlayer.y = 0f;
			// Turns 1% of the remaining angle per frame toward the flattened direction, because y
			// was zeroed above.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(toPlayer), 0.01f);
			navComponent.SetDestination(Player.transform.position);
			anim.SetBool("isIdle", false);
			// Compares the flattened distance, not distanceE.
			if (toPlayer.magnitude > attackThreshold)
			{
				anim.SetBool("isRunning", true);
				anim.SetBool("isIdle", false);
				anim.SetBool("isAttacking", false);
			}
			else if (Player.GetComponent<HealthController>().power > 0f && isAttacking)
			{
				// isAttacking works as a ready flag: cleared here and set back by DisableisAttack
				// 1 s later.
				isAttacking = false;
				Invoke("DisableisAttack", 1f);
				transform.LookAt(Player.transform.position);
				Attack();
				anim.SetBool("isRunning", false);
			}
			else
			{
				anim.SetBool("isAttacking", false);
				anim.SetBool("isRunning", false);
				anim.SetBool("isIdle", true);
			}
		}
	}

	public void bloodsplatter()
	{
		Instantiate(bloodSplashEffect, mouth.transform.position, Quaternion.identity);
	}

	private void DisableisAttack()
	{
		isAttacking = true;
	}

	private void Attack()
	{
		// The integer Random.Range excludes its upper bound, so each of the three attack
		// animations is picked with equal chance.
		switch (Random.Range(0, 3))
		{
		case 0:
			anim.SetBool("isAttacking", true);
			break;
		case 1:
			anim.SetTrigger("leftPunch");
			break;
		case 2:
			anim.SetTrigger("rightPunch");
			break;
		}
	}

	public void L_Arm_collider_enable()
	{
		L_Arm.GetComponent<Collider>().enabled = true;
	}

	public void L_Arm_collider_disable()
	{
		L_Arm.GetComponent<Collider>().enabled = false;
	}

	public void R_Arm_collider_enable()
	{
		R_Arm.GetComponent<Collider>().enabled = true;
	}

	public void R_Arm_collider_disable()
	{
		R_Arm.GetComponent<Collider>().enabled = false;
	}

	public void Leg_collider_enable()
	{
		Leg.GetComponent<Collider>().enabled = true;
	}

	public void Leg_collider_disable()
	{
		Leg.GetComponent<Collider>().enabled = false;
	}

	public void All_colliders_disable()
	{
		// Turns off all three limb colliders in one call.
		L_Arm.GetComponent<Collider>().enabled = false;
		R_Arm.GetComponent<Collider>().enabled = false;
		Leg.GetComponent<Collider>().enabled = false;
	}
}
