// Stand-in for UnityEngine's physics and camera (not Unity's code): colliders as axis-aligned
// bounds, ray and line casts with layer masks, trigger enter between a CharacterController and
// triggers, and a plain perspective camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// The world bounds of a local box, rotation and scale included.
		protected Bounds BoxBounds(Vector3 center, Vector3 size)
		{
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
			Vector3 position = transform.position, scale = transform.lossyScale;
			Quaternion rotation = transform.rotation;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = position + rotation * Vector3.Scale(scale, corner);
				lo = Vector3.Min(lo, p);
				hi = Vector3.Max(hi, p);
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return BoxBounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// The sphere is treated as its bounding box here, so rays hit the box faces, unlike Unity,
		/// which hits the sphere's surface and scales the radius by the largest axis.
		/// </summary>
		public override Bounds bounds { get { return BoxBounds(center, Vector3.one * radius * 2f); } }
	}

	public class CharacterController : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center;
		/// <summary>
		/// The controller is an upright box here, where Unity uses a capsule.
		/// </summary>
		public override Bounds bounds { get { return BoxBounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); } }

		// As in Unity, the controller stands on solid colliders: a move down stops on the top of a
		// non-trigger collider under its footprint that its bottom was above.
		public void Move(Vector3 motion)
		{
			// Only downward moves are stopped by colliders here; sideways and upward moves pass
			// through them and nothing is returned, unlike Unity's Move, which collides and slides
			// in every direction and returns collision flags.
			if (motion.y < 0f)
			{
				Bounds b = bounds;
				foreach (Collider c in Physics.Solids())
				{
					if (c == this || c is CharacterController) continue;
					Bounds o = c.bounds;
					if (o.max.x <= b.min.x || o.min.x >= b.max.x || o.max.z <= b.min.z || o.min.z >= b.max.z) continue;
					if (o.max.y <= b.min.y + 1e-4f && b.min.y + motion.y < o.max.y) motion.y = Math.Min(0f, o.max.y - b.min.y);
				}
			}
			transform.position += motion;
		}
		/// <summary>
		/// This adds speed times deltaTime, y included, with no gravity or collision, unlike
		/// Unity's SimpleMove, which ignores y and applies gravity.
		/// </summary>
		public bool SimpleMove(Vector3 speed) { transform.position += speed * Time.deltaTime; return isGrounded; }

		// A short ray down from the bottom of the capsule.
		public bool isGrounded
		{
			get
			{
				Bounds b = bounds;
				RaycastHit hit;
				// This casts a fresh ray on each read, where Unity's isGrounded reports whether
				// the last Move touched the ground.
				return Physics.Raycast(new Vector3(b.center.x, b.min.y + 0.05f, b.center.z), Vector3.down, out hit, 0.15f);
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		static IEnumerable<Collider> Colliders()
		{
			return Host.s_Objects.Where(g => g.m_Components.Exists(c => c is Collider)).ToArray()
				.Where(g => Host.InScene(g) && g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<Collider>().Where(c => c.enabled);
		}

		internal static IEnumerable<Collider> Solids() { return Colliders().Where(c => !c.isTrigger); }

		// Every enabled collider in the mask that the ray enters within distance, nearest first.
		// As in Unity, a collider the ray starts inside is not hit.
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				if (b.Contains(ray.origin)) continue;
				float d = b.IntersectRayDistance(ray);
				if (d >= 0f && d <= distance) hits.Add(new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, distance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(start, end - start), out hitInfo, (end - start).magnitude, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit, layerMask);
		}

		static HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

		// OnTriggerEnter to both objects when a CharacterController begins to overlap a trigger.
		internal static void CheckTriggers()
		{
			Collider[] all = Colliders().ToArray();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			Dictionary<Collider, Bounds> bounds = all.Where(c => c.isTrigger || c is CharacterController).ToDictionary(c => c, c => c.bounds);
			foreach (CharacterController cc in all.OfType<CharacterController>())
				foreach (Collider trigger in all.Where(c => c.isTrigger && c.gameObject != cc.gameObject))
					if (bounds[cc].Intersects(bounds[trigger]))
						now.Add(new KeyValuePair<Collider, Collider>(cc, trigger));
			// Only entry by a CharacterController is reported; Unity also sends OnTriggerStay and
			// OnTriggerExit.
			foreach (KeyValuePair<Collider, Collider> pair in now)
			{
				if (s_Touching.Contains(pair)) continue;
				Send(pair.Value, pair.Key);
				Send(pair.Key, pair.Value);
			}
			s_Touching = now;
		}

		static void Send(Collider to, Collider other)
		{
			if (Object.IsNull(to) || Object.IsNull(other) || !to.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour b in to.gameObject.m_Components.OfType<MonoBehaviour>().ToArray())
				if (b.enabled) Host.Invoke(b, "OnTriggerEnter", other, false);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 1f;

		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		// Pixels per unit at distance 1 (perspective) or per unit (orthographic).
		float Scale { get { return orthographic ? Screen.height * 0.5f / orthographicSize : Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = orthographic || l.z == 0f ? Scale : Scale / l.z;
			return new Vector3(Screen.width * 0.5f + l.x * k, Screen.height * 0.5f + l.y * k, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float k = orthographic ? Scale : Scale / (position.z == 0f ? 1e-5f : position.z);
			Vector3 l = new Vector3((position.x - Screen.width * 0.5f) / k, (position.y - Screen.height * 0.5f) / k, position.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3((position.x - Screen.width * 0.5f) / Scale, (position.y - Screen.height * 0.5f) / Scale, 1f);
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
			return new Ray(transform.position, transform.rotation * d);
		}
	}
}
