// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour:
// the members that the game's scripts call, with Unity's rules for null, Destroy, Instantiate and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// A destroyed object equals null and tests false, as in Unity.
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj, float t = 0f) { UnityPlayer.Destroy(obj, t); }

		// Clones the whole hierarchy with every component and its field values; references into it point at the clone.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<Component[]>();
			GameObject clone = Clone(original, null, map, pairs);
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			foreach (Component[] pair in pairs)
			{
				for (Type t = pair[0].GetType(); t != typeof(Component); t = t.BaseType)
				{
					if (t == typeof(MonoBehaviour)) continue;
					// Unlike Unity, which copies only serialized fields, this stub copies every
					// instance field. That includes private and non-serialized ones, declared on
					// the component's own type and its bases down to Behaviour, with
					// MonoBehaviour's internal flags skipped.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair[1], Remap(f.GetValue(pair[0]), map));
				}
			}
			UnityPlayer.AwakeAll(clone);
			return clone;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Object[] array)
			{
				var copy = (Object[])array.Clone();
				for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
				return copy;
			}
			// Lists, arrays of non-Object values and other references come back unchanged, so the
			// clone shares them with the original. Unity gives the clone its own copy of a
			// serialized list or array, with its references remapped.
			return value;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			var go = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			Transform from = original.transform, to = go.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			if (parent != null) to.Attach(parent);
			map[original] = go;
			map[from] = to;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new[] { c, copy });
			}
			foreach (Transform child in from.children) Clone(child.gameObject, to, map, pairs);
			return go;
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			UnityPlayer.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) UnityPlayer.AwakeAll(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			if (!UnityPlayer.building && !prefab && activeInHierarchy && c is MonoBehaviour mb) UnityPlayer.Awake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		// Calls the method on every MonoBehaviour of the object that has it; with no receiver, logs an error as Unity does.
		public void SendMessage(string methodName, object value = null)
		{
			if (!UnityPlayer.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split(new[] { '/' }, 2);
			foreach (GameObject go in UnityPlayer.objects.ToArray())
			{
				if (go.name != path[0] || !go.activeInHierarchy || go.destroyed) continue;
				if (path.Length == 1) return go;
				Transform found = go.transform.Find(path[1]);
				if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return UnityPlayer.objects.FindAll(go => go.tag == tag && go.activeInHierarchy && !go.destroyed).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		// Runs the named method as a coroutine: up to its first yield now, then one step each frame.
		public void StartCoroutine(string methodName)
		{
			// Unlike Unity, whose StartCoroutine returns a Coroutine and also has an IEnumerator
			// overload, this stub takes only a method name and returns nothing.
			var routine = (IEnumerator)UnityPlayer.Method(GetType(), methodName).Invoke(this, null);
			if (routine.MoveNext()) UnityPlayer.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
