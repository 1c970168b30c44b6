/*
 * Serializable enums naming strafe sides and swipe gesture actions.
 */
using UnityEngine;



[System.Serializable]

public enum StrafeDirection {
	Strafe_Left,
	Strafe_Right,
}

[System.Serializable]

public enum SwipeDirection {
	/// <summary>
	/// Null is zero, so it is the default value.
	/// </summary>
	Null,
	Duck,
	Jump,
	Right,
	Left,
	Attack,
}
