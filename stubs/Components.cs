// Stand-in for Unity's built-in components and assets that the scripts use. Physics is plain: bodies move by their
// velocity and come to rest by ground friction; colliders are circles on the ground plane. Nothing is drawn or played:
// the rest keep the state that they are given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 16f;

		// The camera on the active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		/// <summary>
		/// The mode is ignored here: both modes add force/mass to velocity at once. In Unity, Force
		/// is instead spread over the physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force * (1f / mass); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;

		internal float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Wall" };
		int mask;
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int m) { return new LayerMask { mask = m }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }

		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) m |= 1 << NameToLayer(n);
			return m;
		}
	}

	public static class Physics
	{
		const float friction = 6f;

		static List<CapsuleCollider> Colliders()
		{
			var list = new List<CapsuleCollider>();
			foreach (GameObject go in UnityPlayer.objects)
				if (go.activeInHierarchy && go.GetComponent<CapsuleCollider>() != null) list.Add(go.GetComponent<CapsuleCollider>());
			return list;
		}

		// One physics step: move the bodies, then tell each overlapping pair of colliders (parts of one body aside).
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (GameObject go in UnityPlayer.objects.ToArray())
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || !go.activeInHierarchy) continue;
				go.transform.position += rb.velocity * dt;
				rb.velocity = rb.velocity * Math.Max(0f, 1f - friction * dt);
			}
			List<CapsuleCollider> colliders = Colliders();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					CapsuleCollider a = colliders[i], b = colliders[j];
					if (a.transform.root == b.transform.root) continue;
					Vector3 d = a.transform.position - b.transform.position;
					// Only x and z are compared. Two capsules overlap in this stub however far
					// apart they are in height, unlike Unity.
					if (Math.Sqrt(d.x * d.x + d.z * d.z) >= a.worldRadius + b.worldRadius) continue;
					if (a.isTrigger || b.isTrigger)
					{
						UnityPlayer.Send(a.gameObject, "OnTriggerStay", b);
						UnityPlayer.Send(b.gameObject, "OnTriggerStay", a);
					}
					else
					{
						UnityPlayer.Send(a.gameObject, "OnCollisionStay", new Collision { collider = b });
						UnityPlayer.Send(b.gameObject, "OnCollisionStay", new Collision { collider = a });
					}
				}
			}
		}

		// True when the ray, flat on the ground, meets a collider of the mask's layers within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			float length = (float)Math.Sqrt(direction.x * direction.x + direction.z * direction.z);
			if (length == 0f) return false;
			float dx = direction.x / length, dz = direction.z / length;
			foreach (CapsuleCollider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float px = c.transform.position.x - origin.x, pz = c.transform.position.z - origin.z, r = c.worldRadius;
				float along = px * dx + pz * dz, across2 = px * px + pz * pz - along * along;
				if (across2 > r * r) continue;
				float near = along - (float)Math.Sqrt(r * r - across2);
				if (px * px + pz * pz <= r * r || (near >= 0f && near <= maxDistance)) return true;
			}
			return false;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools;
		public float speed = 1f;
		public bool GetBool(string name) { return bools != null && bools.TryGetValue(name, out bool v) && v; }

		public void SetBool(string name, bool value)
		{
			if (bools == null) bools = new Dictionary<string, bool>();
			bools[name] = value;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once set. Unity's turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Sprite : Object { }

	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		public bool emitting;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }
}
