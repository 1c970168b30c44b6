using System;
using UnityEngine;

/// <summary>
/// The targets of each level: the distance to run and the gifts to meet. Level N uses Levels[N-1].
/// </summary>
public class AchivmentController : MonoBehaviour
{
	public Level[] Levels = new Level[]
	{
		new Level { MinMeters = 300, Gifts = 3 },
		new Level { MinMeters = 600, Gifts = 6 },
		new Level { MinMeters = 900, Gifts = 9 }
	};

	[Serializable]
	public class Level
	{
		public int MinMeters;

		public int Gifts;
	}
}
