// Stand-in for NGUI's UICamera: the host's way to touch an object, delivering what NGUI delivers on a tap.
using System;
using UnityEngine;

public static class UICamera
{
	// A tap on go: OnPress(true), OnPress(false) and OnClick are sent to it, then the onClick delegates
	// of each of its UIButtons run. As NGUI finds touched objects by their colliders, an object that is
	// not active in the hierarchy, or whose colliders are all disabled, cannot be touched: nothing is
	// sent and false is returned. An object without a collider can be touched.
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
		{
			return false;
		}
		Collider[] colliders = go.GetComponents<Collider>();
		if (colliders.Length > 0 && Array.TrueForAll(colliders, c => !c.enabled))
		{
			return false;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		if (go == null)
		{
			return true;
		}
		foreach (UIButton button in go.GetComponents<UIButton>())
		{
			// As a script's message in Unity, a throwing delegate is logged and the frame goes on.
			try
			{
				EventDelegate.Execute(button.onClick);
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
		}
		return true;
	}
}
