// Stand-in for the Unity engine's player loop: activation (Awake, OnEnable, Start), the frame
// (Update, coroutines, Invoke, OnGUI), end-of-frame destruction, and by-name messages found by reflection.
// The host drives it: Step() runs one frame of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>
		/// Each Step advances the clock by exactly this, however long the frame really took, unlike
		/// Unity, where frame time follows the real clock.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		internal static List<GameObject> Objects = new List<GameObject>();

		/// <summary>Every object of the scene, in the order made, for the host to look up and print.</summary>
		public static IEnumerable<GameObject> AllObjects
		{
			get { return Objects.ToList(); }
		}
		private static List<KeyValuePair<float, Object>> _destroyQueue = new List<KeyValuePair<float, Object>>();
		private static List<Invocation> _invokes = new List<Invocation>();
		private static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		private class Invocation
		{
			public MonoBehaviour Target;
			public string Method;
			public float Time;
		}

		/// <summary>Destroys every object and starts time, input and prefs anew: a new scene.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			Objects.Clear();
			_destroyQueue.Clear();
			_invokes.Clear();
			Time.Reset();
			Input.Reset();
			GUILayout.Reset();
			PlayerPrefs.DeleteAll();
		}

		/// <summary>Runs frames for the given scaled-or-not wall time.</summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>
		/// Unlike Unity's player loop, a step never sends FixedUpdate or LateUpdate, so a behaviour
		/// that relies on either gets no call here.
		/// </summary>
		public static void Step()
		{
			Time.Advance(FrameTime);
			Input.BeginFrame();
			GUILayout.BeginFrame();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.started && Live(mb))
				{
					mb.started = true;
					object result = Call(mb, "Start", null, out bool found);
					if (result is IEnumerator routine)
						mb.StartCoroutine(routine);
				}
			}
			foreach (MonoBehaviour mb in live)
				if (mb.started && Live(mb))
					Message(mb, "Update");
			foreach (MonoBehaviour mb in live)
				foreach (Coroutine c in mb.coroutines.ToList())
					if (!mb.destroyed)
						c.Tick();
			foreach (Invocation inv in _invokes.Where(i => i.Time <= Time.time).ToList())
			{
				_invokes.Remove(inv);
				if (inv.Target)
					Message(inv.Target, inv.Method);
			}
			foreach (MonoBehaviour mb in live)
				if (mb.started && Live(mb))
					Message(mb, "OnGUI");
			foreach (KeyValuePair<float, Object> d in _destroyQueue.Where(d => d.Key <= Time.time).ToList())
			{
				_destroyQueue.Remove(d);
				DestroyNow(d.Value);
			}
			Input.EndFrame();
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToList())
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour mb)
						list.Add(mb);
			return list;
		}

		private static bool Live(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static void Register(GameObject go)
		{
			Objects.Add(go);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				Message(mb, "OnEnable");
		}

		/// <summary>Runs Awake and OnEnable, or OnDisable and stops coroutines, down the hierarchy.</summary>
		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToList())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed)
					continue;
				if (active)
					Wake(mb);
				else
				{
					if (mb.enabled && mb.awoken)
						Message(mb, "OnDisable");
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf)
					ActivationChanged(child.gameObject, active);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			_destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
		}

		internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay)
		{
			_invokes.Add(new Invocation { Target = target, Method = method, Time = Time.time + delay });
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList())
					DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToList())
					DestroyComponent(c, active);
				go.transform.SetParent(null);
				go.destroyed = true;
				Objects.Remove(go);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		private static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (active && mb.enabled)
					Message(mb, "OnDisable");
				mb.StopAllCoroutines();
				Message(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		/// <summary>Points the copy's references to objects of the original at their copies.</summary>
		internal static void Remap(Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(copy) is Object value && map.TryGetValue(value, out Object mapped))
						f.SetValue(copy, mapped);
				}
			}
		}

		internal static bool Message(Component target, string methodName)
		{
			return Message(target, methodName, null);
		}

		internal static bool Message(Component target, string methodName, object value)
		{
			Call(target, methodName, value, out bool found);
			return found;
		}

		/// <summary>Calls a message method by name; an exception in it is logged and the frame goes on.</summary>
		private static object Call(Component target, string methodName, object value, out bool found)
		{
			MethodInfo m = Find(target.GetType(), methodName);
			found = m != null;
			if (m == null)
				return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value };
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		private static MethodInfo Find(Type type, string methodName)
		{
			string key = type.FullName + ":" + methodName;
			if (_methods.TryGetValue(key, out MethodInfo cached))
				return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == methodName && mi.GetParameters().Length <= 1)
					.OrderBy(mi => mi.GetParameters().Length)
					.FirstOrDefault();
			}
			_methods[key] = found;
			return found;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A running routine; resumes on null (next frame), WaitForSeconds (scaled time), a Coroutine (when it ends) or a WWW (when done).</summary>
	public sealed class Coroutine : YieldInstruction
	{
		private MonoBehaviour _owner;
		private Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		private object _waitFor;
		private float _resumeAt;
		private int _frame;

		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			if (routine == null)
				done = true;
			else
				_stack.Push(routine);
		}

		internal void Tick()
		{
			if (done || _frame == Time.frameCount)
				return;
			if (_waitFor is WaitForSeconds && Time.time < _resumeAt)
				return;
			if (_waitFor is Coroutine c && !c.done)
				return;
			MoveNext();
		}

		internal void MoveNext()
		{
			_frame = Time.frameCount;
			while (_stack.Count > 0)
			{
				IEnumerator top = _stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish();
					return;
				}
				if (done)
					return;
				if (!more)
				{
					_stack.Pop();
					continue;
				}
				_waitFor = top.Current;
				if (_waitFor is IEnumerator nested)
				{
					_stack.Push(nested);
					continue;
				}
				if (_waitFor is WaitForSeconds w)
					_resumeAt = Time.time + w.seconds;
				return;
			}
			Finish();
		}

		internal void Finish()
		{
			done = true;
			_stack.Clear();
			if (_owner != null)
				_owner.coroutines.Remove(this);
		}
	}
}
