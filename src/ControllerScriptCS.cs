using UnityEngine;

/// <summary>
/// Counts the metres run and turns the player's swipes into PlayerController's moves. It sits on
/// "Player"; taps are PlayerController's own.
/// </summary>
public class ControllerScriptCS : MonoBehaviour
{
	/// <summary>
	/// A release this many pixels or more from its press is a swipe; shorter ones are taps.
	/// </summary>
	private const float SwipeMinDistance = 40f;

	public static ControllerScriptCS Instance;

	/// <summary>
	/// Metres run each second; SpeedUp's rising timeScale makes the run faster.
	/// </summary>
	public float Speed = 10f;

	public bool bControlsEnabled;

	private float _mileage;

	private Vector3 _pressPosition;

	private void Awake()
	{
		ControllerScriptCS.Instance = this;
	}

	/// <summary>
	/// While the run is on, the distance grows and a swipe moves the player: up jumps, down slides,
	/// left and right strafe. While the tutorial is on, the swipe's Tutor hint shows too.
	/// </summary>
	private void Update()
	{
		if (!InGameScriptCS.Instance.IsRunning)
		{
			return;
		}
		this._mileage += this.Speed * Time.deltaTime;
		if (!this.bControlsEnabled)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			this._pressPosition = Input.mousePosition;
		}
		if (!Input.GetMouseButtonUp(0))
		{
			return;
		}
		SwipeDirection swipe = this.GetSwipe(this._pressPosition, Input.mousePosition);
		if (swipe == SwipeDirection.Null)
		{
			return;
		}
		bool tutorial = !Tutor.TutorPassed;
		switch (swipe)
		{
		case SwipeDirection.Jump:
			PlayerController.Instance.Jump();
			PlayerControllerSledge.Instance.Jump();
			if (tutorial)
			{
				Tutor.Up();
			}
			break;
		case SwipeDirection.Duck:
			PlayerController.Instance.Slide();
			if (tutorial)
			{
				Tutor.Down();
			}
			break;
		case SwipeDirection.Left:
			PlayerController.Instance.StrafeLeft();
			PlayerControllerSledge.Instance.StrafeLeft();
			if (tutorial)
			{
				Tutor.Left();
			}
			break;
		case SwipeDirection.Right:
			PlayerController.Instance.StrafeRight();
			PlayerControllerSledge.Instance.StrafeRight();
			if (tutorial)
			{
				Tutor.Right();
			}
			break;
		}
	}

	/// <summary>
	/// The longer axis of the move decides; screen y grows upwards. Example: a move of (10, -80)
	/// is Duck.
	/// </summary>
	private SwipeDirection GetSwipe(Vector3 press, Vector3 release)
	{
		if (Vector3.Distance(press, release) < ControllerScriptCS.SwipeMinDistance)
		{
			return SwipeDirection.Null;
		}
		Vector3 move = release - press;
		if (Mathf.Abs(move.y) >= Mathf.Abs(move.x))
		{
			return (move.y > 0f) ? SwipeDirection.Jump : SwipeDirection.Duck;
		}
		return (move.x > 0f) ? SwipeDirection.Right : SwipeDirection.Left;
	}

	/// <summary>
	/// Metres run since the level was launched; a revival keeps them, and a game over moves them
	/// into PlayerControllerLevels' totals.
	/// </summary>
	public float getCurrentMileage()
	{
		return this._mileage;
	}

	public void ResetMileage()
	{
		this._mileage = 0f;
	}
}
