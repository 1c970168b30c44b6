using UnityEngine;

/// <summary>
/// The player's sides: an obstacle (tag "Obstacle") met from the side stops the player as one met
/// in front does.
/// </summary>
public class PlayerSidesColliderScriptCS : MonoBehaviour
{
	private bool _active = true;

	private void OnTriggerEnter(Collider other)
	{
		if (this._active && other.gameObject.tag == "Obstacle")
		{
			InGameScriptCS.Instance.collidedWithObstacle();
		}
	}

	public void InvokeResurrection()
	{
		this._active = true;
	}

	public void deactivateCollider()
	{
		this._active = false;
	}
}
