// Stand-in for the Unity engine's assets and built-in components: Material, Texture, AudioClip,
// colliders, renderers, Animator, Animation, GUIText and Camera. Nothing is rendered; each keeps its values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
	}

	/// <summary>Keeps the animator's parameters; the host prints the true ones as the runner's state.</summary>
	public class Animator : Behaviour
	{
		private Dictionary<string, bool> _bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			_bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return _bools.TryGetValue(name, out bool value) && value;
		}

		public IEnumerable<string> TrueParameters
		{
			get
			{
				foreach (KeyValuePair<string, bool> p in _bools)
					if (p.Value)
						yield return p.Key;
			}
		}
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!_states.TryGetValue(name, out AnimationState state))
					_states[name] = state = new AnimationState();
				return state;
			}
		}
	}
}
