// Stand-in for the game's ad service (AdManager): logs what it is asked and shows no ad.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	private static AdManager _instance;

	// The camera an ad would turn on; there is none, so it stays null.
	public Camera SmokeCam;

	// Made on first use, since the game reads Instance without placing one in the scene.
	public static AdManager Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = new GameObject("AdManager").AddComponent<AdManager>();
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

	public void PlayVideoAd()
	{
		Debug.Log("AdManager: PlayVideoAd (no ad is shown)");
	}
}
