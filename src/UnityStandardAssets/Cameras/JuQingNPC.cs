/*
 * Scripted cutscene NPC. While Pengzhuang.ins.isbook is true, it hides the gameplay UI, switches
 * the camera follower's target and walks through wayPoints, changing speed, facing and animation
 * at set indices. After index 11, it walks to a fixed point, then drops to a lower point playing
 * the death animation, and shows instance there. Four seconds later, end2 clears isbook, destroys
 * the NPC and restores the UI and camera.
 */
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public class JuQingNPC : MonoBehaviour
	{
		public Transform[] wayPoints;
		private int index;
		private int speed = 3;
		private Animator m_Animator;
		private bool yidong = true;
		public GameObject Ui;
		public GameObject caozuoUi;
		public GameObject prop_1;
		private Rigidbody m_Rigidbody;
		public GameObject instance;
		private bool endbool = true;
		private bool iconendbool = true;

		void Start ()
		{
			m_Animator = GetComponent<Animator> ();
			gameObject.SetActive (true);
			m_Rigidbody = GetComponent<Rigidbody> ();
			Jiazai ();
		}

		void Update ()
		{
			if (Pengzhuang.ins.isbook) {
				if (prop_1 != null) {
					prop_1.SetActive (true);
				}
				if (yidong) {

					Ui.SetActive (false);
					caozuoUi.SetActive (false);
					gameObject.SetActive (true);
					AbstractTargetFollower.inis.FindAndTargetPlayer (2, null);
					// Vector3 equality in Unity is approximate, and MoveTowards lands exactly on
					// the target, so arrival is detected.
					if (transform.localPosition != wayPoints [index].localPosition) {
						// From index 5 on, the forward animation value is no longer pushed while
						// walking.
						if (index >= 5) {
						
						} else {
							m_Animator.SetFloat ("Forward", 5f, 0.1f, Time.deltaTime);
						}

						MovePoints ();

					} else {
						// Actions fire on arrival at wayPoints[index], before index advances: at 2
						// it faces 90°, at 3 speed becomes 8, at 4 it jumps, at 10 it lands, and
						// at 11 walking stops with speed 4 for end().
						if (index == 11) {
							yidong = false;
							speed = 4;
						} else if (index == 2) {
							transform.localEulerAngles = new Vector3 (0, 90, 0);
						} else if (index == 3) {
							speed = 8;
						} else if (index == 4) {
							m_Animator.SetBool ("OnGround", false);
							m_Animator.SetFloat ("Jump", 30);
						} else if (index == 10) {
							m_Animator.SetBool ("OnGround", true);
							m_Animator.SetFloat ("Forward", 5f, 0.1f, Time.deltaTime);
						}
						// The modulo wraps the index. With fewer than 12 points, index 11 is never
						// reached and the walk keeps looping.
						index = (index + 1) % wayPoints.Length;
					}
				} else {
					// end1 clears endbool, so once the drop starts, every later frame stays in
					// end1.
					if (transform.localPosition != new Vector3 (209.4f, 31.17f, -255) && endbool) {
						end ();
					} else {
						end1 ();
					}
				}
			}
		}

		void MovePoints ()
		{
			float step = speed * Time.deltaTime;
			gameObject.transform.localPosition = Vector3.MoveTowards (gameObject.transform.localPosition, wayPoints [index].localPosition, step);
		}

		public void end ()
		{
			m_Animator.SetBool ("Crouch", false);
			transform.localEulerAngles = new Vector3 (0, -90, 0);
			float step = speed * Time.deltaTime;
			gameObject.transform.localPosition = Vector3.MoveTowards (gameObject.transform.localPosition, new Vector3 (209.4f, 31.17f, -255), step);
		}

		public void end1 ()
		{
			endbool = false;
			float step = 20 * Time.deltaTime;
			gameObject.transform.localPosition = Vector3.MoveTowards (gameObject.transform.localPosition, new Vector3 (205.4f, 10.9f, -255), step);
			m_Animator.SetBool ("isDead", true);
			// This runs each frame that end1 runs, so several end2 calls get queued; the first,
			// about 4 s in, destroys the object.
			Invoke ("end2", 4.0f);        
			// An exact float comparison; instance appears only when MoveTowards has landed on
			// 10.9.
			if (gameObject.transform.localPosition.y == 10.9f) {
				instance.SetActive (true);
			}
		}

		public void end2 ()
		{
			Pengzhuang.ins.isbook = false;
			Destroy (gameObject);
			Ui.SetActive (true);
			caozuoUi.SetActive (true);
			AbstractTargetFollower.inis.FindAndTargetPlayer (1, null);
		}

		void Jiazai ()
		{
			// Kept hidden until the NPC lands.
			instance.SetActive (false);
		}
	}
}
