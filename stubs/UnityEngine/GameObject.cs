// Stand-in for Unity's GameObject: names, tags, active flags, components, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		Transform ownTransform;
		bool active = true;

		public string tag { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			ownTransform = new Transform();
			Attach(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = ownTransform.parent;
				return active && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			if (c is Transform)
			{
				// As in Unity, a UI object's Transform becomes a RectTransform.
				Transform old = ownTransform;
				components.Remove(old);
				Attach(c);
				ownTransform = (Transform)(Component)c;
				ownTransform.TakeOver(old);
				return c;
			}
			Attach(c);
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && activeInHierarchy) Wake(m);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			T[] found = GetComponents<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) found.Add((T)c);
			return found.ToArray();
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before && !value) Deactivate();
			else if (!before && activeInHierarchy) Activate();
		}

		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour m in Behaviours())
				if (!m.destroyed) Wake(m);
			foreach (Transform child in ownTransform.children.ToArray())
				child.gameObject.Activate();
		}

		internal void Deactivate()
		{
			foreach (Transform child in ownTransform.children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.Deactivate();
			foreach (MonoBehaviour m in Behaviours())
			{
				m.StopAllCoroutines();
				if (m.awoken && m.enabled) m.Call("OnDisable");
			}
		}

		static void Wake(MonoBehaviour m)
		{
			if (!m.awoken)
			{
				m.awoken = true;
				m.Call("Awake");
			}
			if (m.enabled && !m.destroyed) m.Call("OnEnable");
		}

		internal List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in components)
				if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			object[] args = value == null ? new object[0] : new[] { value };
			foreach (MonoBehaviour m in Behaviours())
				received |= Messages.Invoke(m, methodName, args);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// Compares whole names only; Unity also reads a name containing '/' as a path down the
			// hierarchy.
			foreach (GameObject g in Engine.Live())
				if (g.name == name) return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag no object carries gives null here, and an empty array from
			// FindGameObjectsWithTag, even if it was never defined; Unity throws for a tag that is
			// not in its tag list.
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject g in Engine.Live())
				if (g.tag == tag) found.Add(g);
			return found.ToArray();
		}

		// Instantiate's copy: the hierarchy, each component's fields, references inside it remapped.
		internal GameObject CloneHierarchy()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(null, map);
			clone.name = name + "(Clone)";
			// Unlike Unity, a script's private fields marked SerializeField are not copied. A List
			// or other non-array object in a copied field also stays shared with the source, where
			// Unity serializes it into a copy of its own.
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component source = pair.Key as Component;
				if (source == null || source is Transform) continue;
				// As Unity: an engine component's whole state, a script's public (serialized) fields.
				for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (t.Assembly == typeof(Object).Assembly || (f.IsPublic && !f.IsNotSerialized))
							f.SetValue(pair.Value, Remap(f.GetValue(source), map));
				((Component)pair.Value).AfterClone();
			}
			return clone;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Object inside = value as Object;
			return !ReferenceEquals(inside, null) && map.ContainsKey(inside) ? map[inside] : value;
		}

		GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			map[this] = copy;
			if (ownTransform is RectTransform) copy.AddComponent<RectTransform>();
			map[ownTransform] = copy.ownTransform;
			copy.ownTransform.CopyPose(ownTransform, parent);
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component added = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(added);
				map[c] = added;
			}
			foreach (Transform child in ownTransform.children)
				child.gameObject.CopyTree(copy.ownTransform, map);
			return copy;
		}
	}

	// Unity's messages by name: any method of that name whose parameters the arguments fit.
	static class Messages
	{
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= argCount) { found = m; break; }
			cache[key] = found;
			return found;
		}

		internal static bool Invoke(MonoBehaviour target, string name, object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null) return false;
			object[] pass = new object[m.GetParameters().Length];
			Array.Copy(args, pass, pass.Length);
			try
			{
				m.Invoke(target, pass);
			}
			catch (TargetInvocationException e)
			{
				Engine.Fail(e.InnerException);
			}
			return true;
		}
	}
}
