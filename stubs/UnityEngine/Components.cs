// Stand-in for the Unity engine (not Unity's code): the built-in components that src/ uses, as
// plain state. No renderer and no physics simulation: Rigidbody moves by its velocity, Raycast
// meets collider spheres, NavMeshAgent walks straight to its destination.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse)
				velocity += force / mass;
			else if (mode == ForceMode.VelocityChange)
				velocity += force;
			else if (mode == ForceMode.Force)
				velocity += force / mass * Time.deltaTime;
			else
				velocity += force * Time.deltaTime;
		}

		public void MovePosition (Vector3 position)
		{
			transform.position = position;
		}

		public void MoveRotation (Quaternion rotation)
		{
			transform.rotation = rotation;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

		public static int NameToLayer (string layerName)
		{
			int layer;
			if (!layers.TryGetValue (layerName, out layer))
				layers [layerName] = layer = layers.Count;
			return layer;
		}

		public static int GetMask (params string[] layerNames)
		{
			return layerNames.Aggregate (0, (mask, n) => mask | 1 << NameToLayer (n));
		}
	}

	public static class Physics
	{
		// The nearest enabled collider on a layer in the mask whose sphere the ray meets.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			Vector3 d = ray.direction.normalized;
			foreach (Collider collider in Host.objects.Where (g => g.inScene && g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).SelectMany (g => g.GetComponents<Collider> ())) {
				if (!collider.enabled)
					continue;
				float radius = collider is SphereCollider sphere ? sphere.radius : collider is CapsuleCollider capsule ? capsule.radius : 0.5f;
				Vector3 toOrigin = ray.origin - collider.transform.position;
				float b = toOrigin.x * d.x + toOrigin.y * d.y + toOrigin.z * d.z;
				float c = toOrigin.x * toOrigin.x + toOrigin.y * toOrigin.y + toOrigin.z * toOrigin.z - radius * radius;
				float disc = b * b - c;
				if (disc < 0f)
					continue;
				float t = -b - System.MathF.Sqrt (disc);
				if (t < 0f)
					t = -b + System.MathF.Sqrt (disc);
				if (t < 0f || t > maxDistance || t >= nearest)
					continue;
				nearest = t;
				hitInfo.point = ray.origin + d * t;
				hitInfo.collider = collider;
			}
			return hitInfo.collider != null;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination { get; set; }
		bool hasDestination;

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		internal void Step (float deltaTime)
		{
			if (!hasDestination)
				return;
			Vector3 toGo = destination - transform.position;
			float step = speed * deltaTime;
			transform.position = toGo.magnitude <= step ? destination : transform.position + toGo.normalized * step;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Pause () { isPlaying = false; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		// Host: the triggers set so far, and the state that Play posed.
		public HashSet<string> triggers = new HashSet<string> ();
		public string state;
		public float normalizedTime;
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetTrigger (string name) { triggers.Add (name); }
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { bool value; return bools.TryGetValue (name, out value) && value; }

		public void Update (float deltaTime)
		{
		}

		public void Play (string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			this.normalizedTime = normalizedTime;
		}

		internal override Component Clone ()
		{
			Animator copy = (Animator)base.Clone ();
			copy.triggers = new HashSet<string> (triggers);
			copy.bools = new Dictionary<string, bool> (bools);
			return copy;
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }

		public void Simulate (float t, bool withChildren, bool restart)
		{
			time = restart ? t : time + t;
			isPlaying = false;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Renderer : Behaviour
	{
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position)
		{
			positions [index] = position;
		}

		internal override Component Clone ()
		{
			LineRenderer copy = (LineRenderer)base.Clone ();
			copy.positions = (Vector3[])positions.Clone ();
			return copy;
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}
