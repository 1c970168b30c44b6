// Stand-in for the project's UIRoot (NGUI's root with a static Instance added): converts screen pixels to UI units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static UIRoot Instance;

	// The UI is laid out for this many units of screen height.
	public int manualHeight = 720;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	// UI units per screen pixel: manualHeight / height (1 for a height of 0 or less).
	// For example a 1080 pixel high screen with manualHeight 720 gives 0.6667.
	public float GetPixelSizeAdjustment(int height)
	{
		if (height <= 0)
		{
			return 1f;
		}
		return (float)manualHeight / height;
	}
}
