// Stands in for Unity's engine: objects, components and the messages the engine sends them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Gives only the name, unlike Unity, whose ToString adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// As in Unity, an object of a cleared scene compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Takes only a GameObject and copies none of its children, unlike Unity, which also
		/// accepts a component and clones the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			foreach (var component in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Behaviour behaviour) behaviour.live = behaviour.awoken = behaviour.started = false;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Refresh();
			return copy;
		}

		public static Object FindObjectOfType(System.Type type, bool includeInactive = false)
		{
			return GameObject.all.Where(g => includeInactive || g.activeInHierarchy)
				.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
		{
			return (T)FindObjectOfType(typeof(T), includeInactive);
		}

		/// <summary>
		/// Empty here; in Unity it keeps the object when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool self = true;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Refresh();
		}

		// Brings every behaviour below this object in line with its active state, parents first.
		internal void Refresh()
		{
			foreach (var behaviour in components.OfType<Behaviour>().ToArray()) behaviour.Sync();
			foreach (Transform child in transform)
			{
				if (child.gameObject.activeSelf) child.gameObject.Refresh();
			}
		}

		public Component AddComponent(System.Type type)
		{
			var component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			if (component is Behaviour behaviour) behaviour.Sync();
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>
		/// A method that no component has is skipped without a word, unlike Unity, which by default
		/// logs an error when nothing receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToArray())
			{
				var method = EngineHost.FindMethod(component.GetType(), methodName, 0);
				if (method != null) method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool live, awoken, started;

		public bool enabled { get { return _enabled; } set { _enabled = value; Sync(); } }

		// Awake once, then OnEnable or OnDisable as the behaviour comes into or out of play.
		internal void Sync()
		{
			if (!gameObject.activeInHierarchy || destroyed)
			{
				if (live) { live = false; EngineHost.Send(this, "OnDisable"); EngineHost.StopCoroutines(this); }
				return;
			}
			if (!awoken) { awoken = true; EngineHost.Send(this, "Awake"); }
			if (live == _enabled || !gameObject.activeInHierarchy) return;
			live = _enabled;
			EngineHost.Send(this, live ? "OnEnable" : "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { EngineHost.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
