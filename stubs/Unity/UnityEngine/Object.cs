// Stand-in for the Unity engine's object model: Object with Unity's null rule, Component, Behaviour,
// MonoBehaviour, GameObject and Transform. Messages are found by reflection, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			EngineLoop.ScheduleDestroy(obj, t);
		}

		/// <summary>
		/// This stub does nothing here, unlike Unity, where the object survives a scene load;
		/// EngineLoop.Reset destroys it along with every other object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate<Object>(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate<Object>(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject go)
				return (T)(Object)go.Clone(null);
			if (original is Component c)
			{
				GameObject copy = c.gameObject.Clone(null);
				int index = c.gameObject.components.IndexOf(c);
				return (T)(Object)copy.components[index];
			}
			return (T)original.MemberwiseClone();
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.Objects.ToList())
			{
				if (!go.activeInHierarchy)
					continue;
				Component c = go.GetComponent(type);
				if (c)
					return c;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			owner.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			owner.SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			owner.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName)
		{
			owner.BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		/// <summary>Copies the component for Instantiate; the engine's own state starts anew.</summary>
		internal virtual Component CloneFor(GameObject newOwner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.owner = newOwner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (owner != null && owner.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
					EngineLoop.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return new Coroutine(this, null);
			}
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.MoveNext();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.Finish();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
				c.Finish();
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.ScheduleInvoke(this, methodName, time);
		}

		internal override Component CloneFor(GameObject newOwner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneFor(newOwner);
			copy.awoken = false;
			copy.started = false;
			copy.coroutines = new List<Coroutine>();
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		private bool _activeSelf = true;
		private Transform _transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_transform = new Transform();
			_transform.owner = this;
			this.components.Add(_transform);
			EngineLoop.Register(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !_activeSelf)
					return false;
				Transform p = _transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			bool isActive = activeInHierarchy;
			if (wasActive != isActive)
				EngineLoop.ActivationChanged(this, isActive);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy)
				EngineLoop.Wake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in _transform.children)
				child.gameObject.Collect(found, includeInactive);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && Deliver(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && Broadcast(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		private bool Broadcast(string methodName, object value)
		{
			bool received = Deliver(methodName, value);
			foreach (Transform child in _transform.children.ToList())
				if (child.gameObject.activeInHierarchy)
					received |= child.gameObject.Broadcast(methodName, value);
			return received;
		}

		private bool Deliver(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour && !c.destroyed)
					received |= EngineLoop.Message(c, methodName, value);
			return received;
		}

		/// <summary>
		/// The name must match whole: a path such as "Parent/Child", which Unity's GameObject.Find
		/// follows down the hierarchy, is taken here as a plain name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.Objects.ToList())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>Copies this object, its children and their components; references inside the copy point into the copy.</summary>
		internal GameObject Clone(Dictionary<Object, Object> map)
		{
			bool top = map == null;
			if (top)
				map = new Dictionary<Object, Object>();
			// The copy keeps the original's name, unlike Unity, which appends "(Clone)" to the
			// name of the top copy.
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy._activeSelf = _activeSelf;
			map[this] = copy;
			// The top copy has no parent, so the original's local position becomes its world
			// position; Unity places a copy of a child object at the original's world position.
			copy._transform.CopyFrom(_transform);
			map[_transform] = copy._transform;
			foreach (Component c in components)
			{
				if (c is Transform)
					continue;
				Component cc = c.CloneFor(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in _transform.children)
				child.gameObject.Clone(map).transform.SetParent(copy._transform);
			if (top)
			{
				foreach (Object o in map.Values)
					if (o is Component comp && !(o is Transform))
						EngineLoop.Remap(comp, map);
				if (copy.activeInHierarchy)
					EngineLoop.ActivationChanged(copy, true);
			}
			return copy;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		/// <summary>
		/// The local position stays as it was, so the world position moves with the new parent;
		/// Unity's SetParent(Transform) keeps the world position instead.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			bool wasActive = gameObject.activeInHierarchy;
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			bool isActive = gameObject.activeInHierarchy;
			if (wasActive != isActive)
				EngineLoop.ActivationChanged(gameObject, isActive);
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// World position here is only the sum of the parents' local positions, and rotation is
		/// never combined with a parent's; Unity also applies the parents' rotation and scale.
		/// </summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
				if (current == null)
					return null;
			}
			return current;
		}

		internal void CopyFrom(Transform other)
		{
			localPosition = other.localPosition;
			localScale = other.localScale;
			rotation = other.rotation;
		}

		internal override Component CloneFor(GameObject newOwner)
		{
			throw new InvalidOperationException("A transform is copied with its object.");
		}
	}
}
