// The host's part: the scene's objects for issue 8's jobs.
using UnityEngine;

public static partial class Scene
{
	private static void BuildShop()
	{
	}
}
