// Engine stand-in: Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour and
// the Transform hierarchy), plainly rebuilt so that the game's scripts run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return o is null || o.destroyed; }

		// As in Unity: a destroyed object equals null.
		public static bool operator == (Object a, Object b) {
			if (IsNull (a) || IsNull (b)) return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return (other is null || other is Object) && this == (Object)other; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }
		internal Object Clone () { Object copy = (Object)MemberwiseClone (); copy.name = name + "(Clone)"; return copy; }

		public static Object Instantiate (Object original) { return Engine.Copy (original); }
		public static void Destroy (Object obj) { Engine.Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) { Engine.Destroy (obj, t); }
		public static Object[] FindObjectsOfType (Type type) { return Engine.FindAll (type); }
		public static T[] FindObjectsOfType<T> () where T : Object { return (T[])Engine.FindAll (typeof (T)); }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		internal bool isAsset;

		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			Engine.Attach (this, new Transform ());
			Engine.Join (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
			if (value) Engine.AwakeTree (this);
		}

		public static GameObject Find (string name) { return Engine.Find (name); }

		public T GetComponent<T> () where T : class {
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}

		public T[] GetComponents<T> () where T : class {
			List<T> found = new List<T> ();
			foreach (Component c in components) if (c is T t && !c.destroyed) found.Add (t);
			return found.ToArray ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			Engine.Attach (this, c);
			if (c is MonoBehaviour b && activeInHierarchy) Engine.AwakeOne (b);
			return c;
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public T GetComponent<T> () where T : class { return owner.GetComponent<T> (); }
		public T[] GetComponents<T> () where T : class { return owner.GetComponents<T> (); }
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here, so turning it on or off calls nothing, whereas in Unity enabling a
		/// behaviour calls its OnEnable and disabling it calls OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { Engine.Schedule (this, methodName, time, 0f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.Schedule (this, methodName, time, repeatRate); }
		public void CancelInvoke (string methodName) { Engine.Cancel (this, methodName); }
		/// <summary>
		/// Always gives null here, unlike Unity, which returns a Coroutine handle that
		/// StopCoroutine can take.
		/// </summary>
		public object StartCoroutine (IEnumerator routine) { Engine.StartRoutine (this, routine); return null; }
	}

	/// <summary>Position, rotation and scale relative to the parent, and the hierarchy.</summary>
	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position {
			get { return parentTransform is null ? localPos : parentTransform.TransformPoint (localPos); }
			set { localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 lossyScale {
			get { return parentTransform is null ? localScl : Vector3.Scale (parentTransform.lossyScale, localScl); }
		}

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 inParent = localPos + localRot * Vector3.Scale (localScl, p);
			return parentTransform is null ? inParent : parentTransform.TransformPoint (inParent);
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 inParent = parentTransform is null ? p : parentTransform.InverseTransformPoint (p);
			return Divide (Quaternion.Inverse (localRot) * (inParent - localPos));
		}

		public Vector3 InverseTransformVector (Vector3 v) {
			Vector3 inParent = parentTransform is null ? v : parentTransform.InverseTransformVector (v);
			return Divide (Quaternion.Inverse (localRot) * inParent);
		}

		Vector3 Divide (Vector3 v) { return new Vector3 (v.x / localScl.x, v.y / localScl.y, v.z / localScl.z); }

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }

		public void SetParent (Transform newParent, bool worldPositionStays) {
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentTransform is not null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent is not null) newParent.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 p = newParent is null ? Vector3.one : newParent.lossyScale;
				localScl = new Vector3 (scale.x / p.x, scale.y / p.y, scale.z / p.z);
			}
			if (newParent is not null && newParent.gameObject.isAsset) Engine.MarkAsset (gameObject);
		}

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public void DetachChildren () {
			foreach (Transform child in children.ToArray ()) child.parent = null;
		}

		/// <summary>Finds a child by name, or by a path of names such as "a/b"; inactive children too.</summary>
		public Transform Find (string path) {
			Transform at = this;
			foreach (string part in path.Split ('/')) {
				at = at.children.Find (c => c.name == part && !c.destroyed);
				if (at == null) return null;
			}
			return at;
		}

		/// <summary>Walks the children by index, as the engine does, so a child moved away meanwhile shifts the rest.</summary>
		public IEnumerator GetEnumerator () { for (int i = 0; i < children.Count; i++) yield return children[i]; }

		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position, Vector3.up); }

		/// <summary>Moves it by the translation in world space.</summary>
		public void Translate (Vector3 translation, Space relativeTo) { position += translation; }
	}
}
