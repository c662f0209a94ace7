// Stand-in for Unity's Standard Assets (not their code): the third-person character's jump power,
// the camera follower that switches targets, and the cross-platform input namespace.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public float m_JumpPower = 12f;
	}
}

namespace UnityStandardAssets.Cameras
{
	// The scene's camera follower: FindAndTargetPlayer(1) follows the player, 2 and 3 the scene's
	// other targets. With no target it follows the shown Player-tagged object.
	public class AbstractTargetFollower : MonoBehaviour
	{
		public static AbstractTargetFollower inis;
		public Transform m_Target;
		public Transform[] targets;

		void Awake()
		{
			inis = this;
		}

		public void FindAndTargetPlayer(int index, Transform target = null)
		{
			m_Target = target != null ? target : index == 1 ? GameObject.FindGameObjectWithTag("Player").transform : targets[index - 2];
		}

		void Update()
		{
			if (m_Target == null && GameObject.FindGameObjectWithTag("Player") != null) FindAndTargetPlayer(1);
			if (m_Target != null) transform.position = m_Target.position;
		}
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager { }
}
