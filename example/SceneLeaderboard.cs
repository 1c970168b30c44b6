// The host's part: the scene's objects for issue 7's jobs.
using UnityEngine;

public static partial class Scene
{
	private static void BuildLeaderboard()
	{
	}
}
