// Stand-in for Unity's object model: Object, Component, Behaviour and MonoBehaviour, with the
// lifecycle messages (Awake, OnEnable, Start, OnDisable, OnDestroy) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!alive(a) || !alive(b)) return !alive(a) && !alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return alive(o); }

		public override bool Equals(object other) { return this == other as Object; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		public static void Destroy(Object o)
		{
			if (alive(o)) Engine.destroyQueue.Add(o);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject original works here, since a Component original fails this cast
			// with InvalidCastException, unlike Unity, which clones the component's object and
			// returns the cloned component.
			GameObject clone = ((GameObject)original).CloneHierarchy();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.Activate();
			return clone;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in Engine.Live())
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		// Called after a clone's fields were copied, so a component can own copies of its state.
		internal virtual void AfterClone() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && m.awoken && owner.activeInHierarchy) m.Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal bool Live { get { return awoken && enabled && !destroyed && owner.activeInHierarchy; } }

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		internal override void AfterClone()
		{
			awoken = started = false;
			coroutines = new List<Coroutine>();
		}

		internal bool Call(string message, params object[] args)
		{
			return Messages.Invoke(this, message, args);
		}
	}

	public sealed class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done, atEndOfFrame;
		internal double resumeTime;
		internal int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Due(bool endOfFrame)
		{
			if (done || atEndOfFrame != endOfFrame) return false;
			return endOfFrame || (Engine.frame >= resumeFrame && Time.now >= resumeTime);
		}

		internal void Step()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Engine.Fail(e);
				more = false;
			}
			if (!more)
			{
				done = true;
				owner.coroutines.Remove(this);
				return;
			}
			// Any yielded value other than WaitForSeconds or WaitForEndOfFrame, a yielded
			// Coroutine included, resumes on the next frame here, unlike Unity, which waits for a
			// yielded Coroutine to finish.
			object wait = routine.Current;
			WaitForSeconds seconds = wait as WaitForSeconds;
			atEndOfFrame = wait is WaitForEndOfFrame;
			resumeFrame = Engine.frame + 1;
			resumeTime = seconds != null ? Time.now + seconds.seconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
