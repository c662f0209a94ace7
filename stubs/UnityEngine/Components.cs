// Stand-in for the Unity engine (not Unity itself): plain physics (every collider a sphere),
// navigation, animation, particles, sound, rendering and the camera. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	/// <summary>
	/// Overlaps and raycasts treat this as a sphere of the inherited radius, unlike Unity's
	/// BoxCollider, which uses its box.
	/// </summary>
	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		/// <summary>
		/// This is only stored: nothing here moves a body, so gravity never pulls it, unlike Unity.
		/// </summary>
		public bool useGravity = true;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }

		public GameObject gameObject { get { return collider.gameObject; } }

		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Forget() { touching.Clear(); }

		static bool Active(Collider c) { return c.isActiveAndEnabled; }

		// A collider on an object and one on its own child are one body, as under one Rigidbody.
		static bool SameBody(Collider a, Collider b)
		{
			for (Transform t = b.transform; t != null; t = t.parent) if (t == a.transform) return true;
			for (Transform t = a.transform; t != null; t = t.parent) if (t == b.transform) return true;
			return false;
		}

		// After the frame's updates: Enter, Stay and Exit for every pair whose spheres overlap.
		internal static void Simulate()
		{
			List<Collider> all = Engine.Find(typeof(Collider)).Cast<Collider>().Where(Active).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!SameBody(a, b) && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius) now.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				// These messages go out even when neither collider has a Rigidbody, and
				// OnCollisionStay is never sent; Unity needs a Rigidbody on one side and also
				// sends Stay for collisions.
				if (!touching.Contains((a, b))) Send(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger);
				else if (trigger) Send(a, b, "OnTriggerStay", true);
			}
			foreach ((Collider a, Collider b) in touching)
			{
				if (now.Contains((a, b)) || !Active(a) || !Active(b)) continue;
				bool trigger = a.isTrigger || b.isTrigger;
				Send(a, b, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger);
			}
			touching = now;
		}

		static void Send(Collider a, Collider b, string message, bool trigger)
		{
			Deliver(a, b, message, trigger);
			Deliver(b, a, message, trigger);
		}

		static void Deliver(Collider to, Collider other, string message, bool trigger)
		{
			if (!Active(to) || !Active(other)) return;
			object arg = trigger ? (object)other : new Collision { collider = other };
			List<GameObject> receivers = new List<GameObject> { to.gameObject };
			// A child collider's messages also reach the Rigidbody it belongs to.
			for (Transform t = to.transform.parent; t != null; t = t.parent)
			{
				if (t.GetComponent<Rigidbody>() == null) continue;
				receivers.Add(t.gameObject);
				break;
			}
			foreach (MonoBehaviour m in receivers.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				if (m.isActiveAndEnabled) Engine.Call(m, message, arg);
			}
		}

		// The nearest collider that the ray enters within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Engine.Find(typeof(Collider)).Cast<Collider>().Where(Active))
			{
				Vector3 toCentre = c.transform.position - ray.origin;
				if (toCentre.sqrMagnitude <= c.radius * c.radius) continue;
				float along = Vector3.Dot(toCentre, ray.direction);
				float miss = toCentre.sqrMagnitude - along * along;
				if (along < 0 || miss > c.radius * c.radius) continue;
				float d = along - (float)Math.Sqrt(c.radius * c.radius - miss);
				if (d <= maxDistance && d < best)
				{
					best = d;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { Play(true); }

		/// <summary>
		/// withChildren is ignored and child particle systems are not started, unlike Unity.
		/// </summary>
		public void Play(bool withChildren) { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying then stays true for good, whereas Unity clears it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		[NonSerialized]
		Material own;

		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name) { return state == name; }
	}

	public class AnimationEvent
	{
		public string functionName;
		public string stringParameter = "";
		public float time;
	}

	// A clip plays while its condition (a bool parameter) is true, firing its events as its time passes.
	public class AnimationClip : Object
	{
		public float length = 1f;
		public string condition;
		public List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events { get { return eventList.ToArray(); } }

		public void AddEvent(AnimationEvent evt)
		{
			eventList.Add(new AnimationEvent { functionName = evt.functionName, stringParameter = evt.stringParameter, time = evt.time });
		}
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
		public string defaultState = "";
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		[NonSerialized]
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		[NonSerialized]
		AnimationClip playing;
		[NonSerialized]
		float clipTime;

		public void SetBool(string name, bool value) { parameters[name] = value; }

		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }

		/// <summary>
		/// The trigger stays true until SetBool clears it, where Unity consumes it in a transition.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }

		public void SetFloat(string name, float value) { parameters[name] = value; }

		/// <summary>
		/// The damping is ignored and the value is set at once, where Unity eases toward it.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { parameters[name] = value; }

		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string state = playing != null ? playing.name : runtimeAnimatorController != null ? runtimeAnimatorController.defaultState : "";
			return new AnimatorStateInfo { state = state };
		}

		internal override void Tick(float deltaTime)
		{
			if (runtimeAnimatorController == null) return;
			AnimationClip clip = runtimeAnimatorController.animationClips.FirstOrDefault(c => c.condition != null && GetBool(c.condition));
			if (clip != playing)
			{
				playing = clip;
				clipTime = 0f;
			}
			if (clip == null || clip.length <= 0f) return;
			float from = clipTime, to = clipTime + deltaTime * speed;
			Fire(clip, from, Math.Min(to, clip.length));
			while (to >= clip.length)
			{
				to -= clip.length;
				Fire(clip, 0f, Math.Min(to, clip.length));
			}
			clipTime = to;
		}

		void Fire(AnimationClip clip, float from, float to)
		{
			foreach (AnimationEvent e in clip.events)
			{
				if (e.time >= from && e.time < to && e.functionName != null) SendMessage(e.functionName, e.stringParameter);
			}
		}
	}
}

namespace UnityEngine.AI
{
	// Moves straight toward its destination at its speed; there is no mesh.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool isStopped;
		/// <summary>
		/// Assigning this field alone starts no movement, since only SetDestination sets hasPath;
		/// in Unity, setting destination starts a path.
		/// </summary>
		public Vector3 destination;
		bool hasPath;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		public void Stop() { isStopped = true; }

		internal override void Tick(float deltaTime)
		{
			if (hasPath && !isStopped) transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
		}
	}
}
