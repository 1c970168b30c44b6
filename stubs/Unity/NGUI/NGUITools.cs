// Stand-in for NGUI's NGUITools: activating objects and adding child widgets.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	// A new child object of parent, named after T, at the parent's origin, carrying a new T.
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent, typeof(T).Name);
		return go.AddComponent<T>();
	}

	// A new child object of parent carrying a UISprite that shows spriteName of atlas.
	public static UISprite AddSprite(GameObject parent, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = AddChild<UISprite>(parent);
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	private static GameObject AddChild(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform);
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
