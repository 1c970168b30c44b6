// Stand-in for the iTween library: MoveTo and ValueTo tweens run by an iTween component on the target, with their onupdate and oncomplete messages.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInBack,
		easeOutBack,
	}

	private enum Kind
	{
		Move,
		Value,
	}

	// Overshoot of the back eases.
	private const float BACK = 1.70158f;

	private Kind _kind;
	private float _time;
	private float _elapsed;
	private bool _started;
	private bool _done;
	private bool _ignoreTimeScale;
	private EaseType _easeType;
	private bool _isLocal;
	private bool _hasPosition;
	private Vector3 _fromPosition;
	private Vector3 _toPosition;
	private float _fromValue;
	private float _toValue;
	private string _onUpdate;
	private GameObject _onUpdateTarget;
	private string _onComplete;
	private GameObject _onCompleteTarget;

	// Pairs of key and value into a table: Hash("time", 1f, "islocal", true).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash: an odd number of arguments; the last is ignored.");
		}
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	// Moves target to "position" (Vector3; local when "islocal") over "time" seconds with "easetype",
	// then sends "oncomplete" to "oncompletetarget" (default target). A newer MoveTo on the same object
	// replaces a running one, which then never completes.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Move, args);
		if (tween == null)
		{
			return;
		}
		tween._hasPosition = args.ContainsKey("position");
		if (tween._hasPosition)
		{
			tween._toPosition = (Vector3)args["position"];
		}
		tween._isLocal = Flag(args, "islocal");
	}

	// Goes from "from" to "to" (float or int) over "time" seconds, sending "onupdate" with the current
	// float to "onupdatetarget" (default target) each frame, the "to" value last, then "oncomplete".
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Value, args);
		if (tween == null)
		{
			return;
		}
		tween._fromValue = args.ContainsKey("from") ? Convert.ToSingle(args["from"]) : 0f;
		tween._toValue = args.ContainsKey("to") ? Convert.ToSingle(args["to"]) : 0f;
		tween._onUpdate = args["onupdate"] as string;
		tween._onUpdateTarget = args["onupdatetarget"] as GameObject ?? target;
	}

	// Ends every tween running on target (not on its children), without completing them.
	public static void Stop(GameObject target)
	{
		if (target == null)
		{
			return;
		}
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.End();
		}
	}

	private static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null)
		{
			return null;
		}
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running._kind == kind)
			{
				running.End();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween._kind = kind;
		tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween._ignoreTimeScale = Flag(args, "ignoretimescale");
		tween._easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween._onComplete = args["oncomplete"] as string;
		tween._onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		return tween;
	}

	private static bool Flag(Hashtable args, string key)
	{
		return args.ContainsKey(key) && Convert.ToBoolean(args[key]);
	}

	private void End()
	{
		_done = true;
		enabled = false;
		Destroy(this);
	}

	// The move starts from where the object is at the tween's first frame.
	void Update()
	{
		if (_done)
		{
			return;
		}
		if (!_started)
		{
			_started = true;
			_fromPosition = _isLocal ? transform.localPosition : transform.position;
		}
		else
		{
			_elapsed += _ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		}
		float t = _time <= 0f ? 1f : Mathf.Clamp01(_elapsed / _time);
		Apply(t >= 1f ? 1f : Ease(_easeType, t));
		if (t >= 1f)
		{
			End();
			if (_onComplete != null && _onCompleteTarget != null)
			{
				_onCompleteTarget.SendMessage(_onComplete, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// k is the eased share of the way; at 1 the end values are set exactly.
	private void Apply(float k)
	{
		if (_kind == Kind.Move)
		{
			if (!_hasPosition)
			{
				return;
			}
			Vector3 position = k == 1f ? _toPosition : _fromPosition + (_toPosition - _fromPosition) * k;
			if (_isLocal)
			{
				transform.localPosition = position;
			}
			else
			{
				transform.position = position;
			}
		}
		else if (_onUpdate != null && _onUpdateTarget != null)
		{
			float value = k == 1f ? _toValue : _fromValue + (_toValue - _fromValue) * k;
			_onUpdateTarget.SendMessage(_onUpdate, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Share of the way covered at time share t (0 to 1); the back eases overshoot a little.
	private static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInBack:
				return t * t * ((BACK + 1f) * t - BACK);
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * ((BACK + 1f) * t + BACK) + 1f;
			default:
				return t;
		}
	}
}
