// Stand-in for the Unity 3.x engine (not Unity's code): objects, game objects, components, transforms
// and behaviours, with Unity 3.x semantics (each game object has its own active flag; a destroyed object
// compares equal to null; Destroy takes effect at the end of the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool pendingDestroy;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal virtual Object Copy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		/// <summary>
		/// This stub ignores the flag. Unity refuses to destroy an asset unless
		/// allowDestroyingAssets is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isAsset;
		internal bool placeholder;
		readonly Transform tr;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (!asset) Engine.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public bool active
		{
			get { return activeSelf; }
			set { SetActive(value); }
		}

		internal bool InScene { get { return !isAsset && !destroyed; } }

		void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			if (value) Engine.AwakeComponents(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			for (int i = 0; i < tr.children.Count; i++) tr.children[i].gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(string className)
		{
			Type type = Engine.TypeByName(className);
			if (type == null)
			{
				Debug.LogError("AddComponent: no class named " + className);
				return null;
			}
			return AddComponent(type);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		// The component of that type the object holds, if any.
		internal Component Held(Type type)
		{
			return components.Find(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public Component GetComponent(Type type)
		{
			Component held = Held(type);
			if (held != null) return held;
			// A placeholder stands for scene content that is not written: it has whatever is asked of it.
			if (placeholder && !type.IsAbstract && typeof(Component).IsAssignableFrom(type) && type != typeof(Transform))
				return AddComponent(type);
			return null;
		}

		public Component GetComponent(string type)
		{
			Type t = Engine.TypeByName(type);
			return t == null ? null : GetComponent(t);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			Component[] list = components.ToArray();
			foreach (Component c in list)
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = Engine.Method(c.GetType(), methodName);
				// In this stub a component without the method is skipped silently. With Unity's
				// default options, an error is logged when no component receives the message.
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					object v = value;
					if (v != null && !ps[0].ParameterType.IsInstanceOfType(v) && v is IConvertible)
						v = Convert.ChangeType(v, ps[0].ParameterType);
					args = new object[] { v };
				}
				Engine.Call(c, m, args);
			}
		}

		public static GameObject Find(string name)
		{
			for (int i = 0; i < Engine.objects.Count; i++)
			{
				GameObject g = Engine.objects[i];
				if (g.activeSelf && !g.destroyed && g.transform.PathMatches(name)) return g;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// In this stub an undefined tag just gives an empty array. Unity throws for a tag that
			// is not defined in the project's tag list.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Engine.objects)
				if (g.activeSelf && !g.destroyed && g.tag == tag) found.Add(g);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		// Copies what a clone of this component keeps (engine components; scripts copy their public fields).
		internal virtual void CopyTo(Component clone) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field in this stub, so setting it calls neither OnEnable nor OnDisable.
		/// Unity's enabled property calls them.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object wait;
		internal int waitFrame;
		internal bool done;
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTransform == null ? w : parentTransform.TransformPoint(w);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			q = Quaternion.Inverse(localRot) * (q - localPos);
			return new Vector3(Div(q.x, localScl.x), Div(q.y, localScl.y), Div(q.z, localScl.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform p, bool keepWorld)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (!keepWorld) return;
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}

		internal int childCount { get { return children.Count; } }

		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }

		public void DetachChildren()
		{
			foreach (Transform t in children.ToArray()) t.SetParent(null, true);
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (!c.destroyed && c.go.name == part) { next = c; break; }
				// Scene content that is not written stands as a blank placeholder.
				t = next ?? Engine.Placeholder(part, t).transform;
			}
			// In this stub a missing name never gives null, because each missing part is created
			// as a child of the previous one. Unity's Transform.Find returns null when nothing
			// matches.
			return t;
		}

		// Unity's path rule: "/a/b" from a root, "a/b" as the end of an object's path.
		internal bool PathMatches(string path)
		{
			bool rooted = path.StartsWith("/", StringComparison.Ordinal);
			string[] parts = path.Trim('/').Split('/');
			Transform t = this;
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.go.name != parts[i]) return false;
				t = t.parentTransform;
			}
			return !rooted || t == null;
		}

		internal string Path
		{
			get { return parentTransform == null ? go.name : parentTransform.Path + "/" + go.name; }
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}

		internal override void CopyTo(Component clone)
		{
			Transform t = (Transform)clone;
			t.localPos = localPos;
			t.localRot = localRot;
			t.localScl = localScl;
		}
	}
}
