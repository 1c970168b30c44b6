/*
 * Each frame, deactivates the GameObject this is attached to whenever that object is named "GC".
 */
using System;
using UnityEngine;

public class AppNextTest : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (base.name.Equals("GC"))
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnClick()
	{
	}
}
