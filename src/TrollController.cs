/*
 * Gives each troll a random "move" animation speed between 0.5 and 1.
 */
using System;
using UnityEngine;

public class TrollController : MonoBehaviour
{
	internal void Start()
	{
		base.GetComponent<Animation>()["move"].speed = 0.5f + UnityEngine.Random.Range(0f, 0.5f);
	}
}
