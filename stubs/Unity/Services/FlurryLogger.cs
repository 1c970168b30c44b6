// Stand-in for the game's Flurry analytics logger (FlurryLogger): logs the events it is given and sends nothing.
using UnityEngine;

public class FlurryLogger : MonoBehaviour
{
	private static FlurryLogger _instance;

	// Made on first use, since the game reads Instance without placing one in the scene.
	public static FlurryLogger Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = new GameObject("FlurryLogger").AddComponent<FlurryLogger>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (!_instance)
		{
			_instance = this;
		}
	}

	public void CouponWon()
	{
		Debug.Log("FlurryLogger: CouponWon");
	}
}
