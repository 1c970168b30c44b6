// Stand-in for NGUI's SpringPanel: moves its panel's local position toward target each frame, then disables itself.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	// Closer than this, the panel snaps to the target.
	private const float SNAP_DISTANCE = 0.1f;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	// Each frame the panel covers strength * unscaled delta time of the remaining distance (all of it
	// at most), so it runs while the game is paused, as NGUI's does.
	void Update()
	{
		float step = Mathf.Clamp01(strength * Time.unscaledDeltaTime);
		Vector3 position = Vector3.Lerp(transform.localPosition, target, step);
		if (Vector3.Distance(position, target) < SNAP_DISTANCE)
		{
			position = target;
			enabled = false;
		}
		transform.localPosition = position;
	}
}
