/*
 * Homing missile. It climbs straight up for AccelerationPeriod, then steers toward the
 * Player-tagged object found in Start, speeding up toward MaximumVelocity. It explodes on touching
 * the player or after MaximumLifeTime. Exploding disables colliders, effects, renderer and the
 * script before it spawns the explosion and destroys the object.
 */
using UnityEngine;
using System;

public class Missile: MonoBehaviour
{
	[Tooltip("爆炸特效预制体")]
	[SerializeField]
	private GameObject ExplosionPrefabs;

	[Tooltip("最大转弯速度")]
	[SerializeField]
	private float MaximumRotationSpeed = 120.0f;

	[Tooltip("加速度")]
	[SerializeField]
	private float AcceleratedVeocity = 12.8f;

	[Tooltip("最高速度")]
	[SerializeField]
	private float MaximumVelocity = 30.0f;

	[Tooltip("生命周期")]
	[SerializeField]
	private float MaximumLifeTime = 8.0f;

	[Tooltip("上升期时间")]
	[SerializeField]
	private float AccelerationPeriod = 0.5f;

	[Tooltip("导弹渲染体组件")]
	[SerializeField]
	private Renderer MissileRenderer;

	[Tooltip("尾焰及烟雾粒子特效")]
	[SerializeField]
	private ParticleSystem[] MissileEffects;

	/// <summary>
	/// Filled in Start with the Player-tagged object.
	/// </summary>
	[HideInInspector]
	public Transform Target;
	[HideInInspector]
	public float CurrentVelocity;
	private float lifeTime;
	/// <summary>
	/// Not read or written in the shown code.
	/// </summary>
	private bool isjiaodu;

	void Start()
	{
		Target = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	private void Explode()
	{
		// The target, while it exists, takes 5 damage even when the missile explodes on timeout.
		if (Target != null)
		{
			Target.GetComponent<HealthController>().HealthDeduct(5, string.Empty);
		}
		foreach (var collider in GetComponents<Collider>())
		{
			//碰撞体禁用
			collider.enabled = false;
		}
		foreach (var effect in MissileEffects)
		{
			//特效禁用
			effect.Stop();
		}

		MissileRenderer.enabled = false;
		//脚本禁用
		this.enabled = false;

		Instantiate(ExplosionPrefabs, transform.position, UnityEngine.Random.rotation);
		//销毁导弹赋值体
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update()
	{
		float deltaTime = Time.deltaTime;
		lifeTime += deltaTime;
		//生命周期超时  
		if (lifeTime > MaximumLifeTime)
		{
			Explode();
			return;
		} 

		//预测目标位子的位移方向 (首上升段追踪)
		Vector3 targetDir = (lifeTime < AccelerationPeriod) || Target == null
			                  ? Vector3.up
			                  : (Target.position - this.transform.position).normalized;

		float angle = Vector3.Angle(this.transform.up, targetDir);
		// The turn rate scales with speed. At 15 of 30 the rate is 60°/s, so a 30° error costs 0.5
		// s, and Slerp moves deltaTime/0.5 of the way each frame. At zero speed the float division
		// gives infinity and the missile does not turn.
		float rotationTimeCost = angle / (MaximumRotationSpeed * (CurrentVelocity / MaximumVelocity));
		// 防止被零整除
		if (rotationTimeCost < 0.001f)
		{
			this.transform.up = targetDir;
		}
		else
		{
			this.transform.up = Vector3.Slerp(this.transform.up, targetDir, deltaTime / rotationTimeCost).normalized;   
		}

		if (CurrentVelocity < MaximumVelocity)
		{
			// At 12.8 per second, the missile goes from 0 to 30 in about 2.3 s. The last step can
			// overshoot the cap slightly.
			CurrentVelocity += deltaTime * AcceleratedVeocity;
		}

		// The missile always flies along its own up axis.
		this.transform.position += (this.transform.up * CurrentVelocity * deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			Explode();
		}
	}


}
