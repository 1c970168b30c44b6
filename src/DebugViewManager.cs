/*
 * A static Action slot that stays null until some code assigns it.
 */
using UnityEngine;
using System;

public class DebugViewManager : MonoBehaviour {

	public static Action OnDebugView;

}
