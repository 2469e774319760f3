// Engine stand-in: box colliders, trigger contacts, ray casts and the camera's rays, plainly
// computed on the scene's boxes in their own rotated space; no rigid bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Bounds WorldBounds () {
			Vector3[] corners = new Vector3[8];
			for (int i = 0; i < 8; i++) {
				Vector3 half = new Vector3 ((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				corners[i] = transform.TransformPoint (center + Vector3.Scale (size, half));
			}
			return Bounds.Around (corners);
		}

		/// <summary>Where the ray enters the box, in world units along it; no hit from inside.</summary>
		internal bool Hit (Vector3 origin, Vector3 direction, out float distance) {
			Vector3 o = transform.InverseTransformPoint (origin) - center, d = transform.InverseTransformVector (direction);
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (ds[i]) < 1e-9f) {
					if (Math.Abs (os[i]) > hs[i]) { distance = 0; return false; }
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}
	}

	public static class Physics {
		static List<BoxCollider> Boxes () {
			return new List<BoxCollider> ((BoxCollider[])Engine.FindAll (typeof (BoxCollider))).FindAll (box => box.enabled);
		}

		/// <summary>OnTriggerStay to both objects of every overlapping pair of which one is a trigger.</summary>
		internal static void SendTriggers () {
			// Pairs need no Rigidbody here, and OnTriggerEnter and OnTriggerExit are never sent,
			// whereas Unity needs a Rigidbody on one of the two and sends those as well.
			List<BoxCollider> boxes = Boxes ();
			List<Bounds> bounds = boxes.ConvertAll (b => b.WorldBounds ());
			List<(Collider, Collider)> pairs = new List<(Collider, Collider)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject && bounds[i].Intersects (bounds[j]))
						pairs.Add ((boxes[i], boxes[j]));
			foreach ((Collider a, Collider b) in pairs) {
				Tell (a, b);
				Tell (b, a);
			}
		}

		static void Tell (Collider to, Collider other) {
			if (to.destroyed) return;
			foreach (Component c in to.gameObject.components.ToArray ())
				if (c is MonoBehaviour m && m.awoken && Engine.Alive (m)) Engine.Send (m, "OnTriggerStay", other);
		}

		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float maxDistance) {
			List<RaycastHit> hits = new List<RaycastHit> ();
			Vector3 dir = direction.normalized;
			foreach (BoxCollider box in Boxes ())
				if (box.Hit (origin, dir, out float d) && d <= maxDistance)
					hits.Add (new RaycastHit { collider = box, distance = d });
			return hits.ToArray ();
		}

		/// <summary>The nearest hit within maxDistance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default (RaycastHit);
			bool found = false;
			foreach (RaycastHit hit in RaycastAll (ray.origin, ray.direction, maxDistance)) {
				if (!found || hit.distance < hitInfo.distance) hitInfo = hit;
				found = true;
			}
			return found;
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Fixed here, whereas Unity's fieldOfView is a settable property that merely starts at 60.
		/// </summary>
		const float fieldOfView = 60f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (Camera c in Object.FindObjectsOfType<Camera> ()) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		public Ray ViewportPointToRay (Vector3 position) {
			float tan = (float)Math.Tan (fieldOfView * Math.PI / 360.0);
			Vector3 local = new Vector3 ((position.x - 0.5f) * 2f * tan * Screen.width / Screen.height, (position.y - 0.5f) * 2f * tan, 1f);
			// The ray starts at the camera's own position here, unlike Unity, where it starts on
			// the near clip plane.
			return new Ray (transform.position, transform.rotation * local);
		}
	}
}
