// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
// Messages (Awake, Start, Update, OnDestroy, ...) are found by name, private ones included, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52 }

	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }
		public HideFlags hideFlags { get; set; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null) || x.destroyed;
			bool yNull = ReferenceEquals(y, null) || y.destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		public override bool Equals(object other)
		{
			// This stub compares references only, so a destroyed object's Equals(null) is false;
			// Unity's Equals goes through the same null test as ==, which makes it true.
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>
		/// Destruction happens at once in this stub, running OnDestroy and detaching the object
		/// during the call; Unity puts Destroy off until after the current frame's Update.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject)
				((GameObject)obj).DestroyNow();
			else if (obj is Component)
				((Component)obj).DestroyNow();
			else
				obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.sceneIndex = -1;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			// The copy is rebuilt by running the original's recorded build steps, so only what
			// those steps set carries over; Unity clones every component with its serialized
			// fields, and the children too.
			GameObject copy = new GameObject(source.name + "(Clone)");
			foreach (Action<GameObject> build in source.prefabBuild)
			{
				copy.prefabBuild.Add(build);
				build(copy);
			}
			if (original is GameObject)
				return copy as T;
			if (original is Transform)
				return copy.transform as T;
			return copy.GetComponent(original.GetType()) as T;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly List<Action<GameObject>> prefabBuild = new List<Action<GameObject>>();
		internal int sceneIndex;
		private bool _active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		// A prefab's template is not live: it is only copied by Instantiate.
		internal GameObject(string name, bool live)
		{
			this.name = name;
			sceneIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
			if (live)
				Engine.gameObjects.Add(this);
			Transform transform = new Transform();
			transform.name = name;
			transform.gameObject = this;
			components.Add(transform);
		}

		// The first active object of this name (native code reaches the game this way, through UnitySendMessage).
		public static GameObject Find(string name)
		{
			// A name with slashes is matched as a whole name in this stub, while Unity reads it as
			// a path through the hierarchy.
			return Engine.gameObjects.Find(go => go.name == name && go.activeInHierarchy);
		}

		// Calls the message on each behaviour of this object that has it.
		public void SendMessage(string methodName, object value)
		{
			// With no behaviour that has the message, nothing happens in this stub; Unity's
			// SendMessage logs an error by default when nothing receives it.
			foreach (Component component in components.ToArray())
				component.SendMessage(methodName, value);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy
		{
			get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes in this stub; Unity also sends OnEnable or OnDisable to the
			// object's behaviours, and on first activation it sends Awake.
			_active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.behaviours.Add((MonoBehaviour)component);
				// Awake is sent right away even when the object is inactive; Unity waits to send
				// it until the object is first active.
				component.SendMessage("Awake");
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T)
					return (T)(object)component;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		internal void DestroyNow()
		{
			if (destroyed)
				return;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			foreach (Component component in components.ToArray())
				component.DestroyNow();
			destroyed = true;
			Engine.gameObjects.Remove(this);
		}
	}

	public class Component : Object
	{
		private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual void DestroyNow()
		{
			if (destroyed)
				return;
			if (this is MonoBehaviour)
			{
				MonoBehaviour behaviour = (MonoBehaviour)this;
				behaviour.StopAllCoroutines();
				SendMessage("OnDestroy");
				Engine.behaviours.Remove(behaviour);
			}
			destroyed = true;
			gameObject.components.Remove(this);
		}

		internal bool HasMessage(string methodName)
		{
			return FindMessage(GetType(), methodName, 0) != null;
		}

		// Calls a message by name, as Unity does, whatever its access; returns false when there is none.
		internal bool SendMessage(string methodName, params object[] args)
		{
			MethodInfo method = FindMessage(GetType(), methodName, args.Length);
			if (method == null)
				return false;
			try
			{
				method.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		private static MethodInfo FindMessage(Type type, string methodName, int argCount)
		{
			string key = type.FullName + ":" + methodName + ":" + argCount;
			MethodInfo found;
			if (_messages.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == methodName && method.GetParameters().Length == argCount)
					{
						found = method;
						break;
					}
				}
			}
			_messages[key] = found;
			return found;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform parent)
		{
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = parent;
			if (parent != null)
				parent.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine, null);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Coroutine coroutine = new Coroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine coroutine in coroutines.FindAll(c => c.methodName == methodName))
				coroutine.Stop();
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine?.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
				coroutine.Stop();
		}
	}
}
