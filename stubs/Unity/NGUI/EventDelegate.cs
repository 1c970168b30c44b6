// Stand-in for NGUI's EventDelegate: a callback kept in a UIButton's onClick list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback _callback;

	public EventDelegate(Callback call)
	{
		_callback = call;
	}

	public void Execute()
	{
		if (_callback != null)
		{
			_callback();
		}
	}

	// Runs a copy of the list, so a delegate that adds to or clears the list does not disturb this call.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null)
			{
				del.Execute();
			}
		}
	}
}
