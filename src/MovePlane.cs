/*
 * Holds a Player reference set in the inspector; Start and Update do nothing.
 */
using UnityEngine;

public class MovePlane : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public Transform Player;
}
