// Stand-in for the game's analytics service (Analitics): logs the events it is given and sends nothing.
using UnityEngine;

public class Analitics : MonoBehaviour
{
	private static Analitics _instance;

	// Made on first use, since the game reads Instance without placing one in the scene.
	public static Analitics Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = new GameObject("Analitics").AddComponent<Analitics>();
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

	public void SubCoupone1()
	{
		Debug.Log("Analitics: SubCoupone1");
	}

	public void SeeDataAnaliticsEvent(int score, int coins, int crown)
	{
		Debug.Log("Analitics: SeeDataAnaliticsEvent score " + score + ", coins " + coins + ", crown " + crown);
	}
}
