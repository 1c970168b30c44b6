using System;
using System.Collections.Generic;

/// <summary>
/// Hands each posted notice to every listener registered for its type. Listeners are kept for
/// each pair of type arguments, so NotificationCenter and the core center never share one.
/// </summary>
public class GenericNotificationCenter<TType, TNote> where TNote : GenericNotification<TType>, new()
{
	private static readonly Dictionary<TType, Action<TNote>> Listeners = new Dictionary<TType, Action<TNote>>();

	public static void AddListener(Action<TNote> listener, TType type)
	{
		Action<TNote> listeners;
		GenericNotificationCenter<TType, TNote>.Listeners.TryGetValue(type, out listeners);
		GenericNotificationCenter<TType, TNote>.Listeners[type] = listeners + listener;
	}

	/// <summary>
	/// A method group given again compares equal to the one added, so it is removed.
	/// </summary>
	public static void RemoveListener(Action<TNote> listener, TType type)
	{
		Action<TNote> listeners;
		if (!GenericNotificationCenter<TType, TNote>.Listeners.TryGetValue(type, out listeners))
		{
			return;
		}
		listeners -= listener;
		if (listeners == null)
		{
			GenericNotificationCenter<TType, TNote>.Listeners.Remove(type);
		}
		else
		{
			GenericNotificationCenter<TType, TNote>.Listeners[type] = listeners;
		}
	}

	public static void Post(TType type)
	{
		GenericNotificationCenter<TType, TNote>.Post(type, null);
	}

	/// <summary>
	/// Calls the listeners at once, in the order they were added. A listener that adds or removes
	/// one while it runs changes only later posts.
	/// </summary>
	public static void Post(TType type, object data)
	{
		Action<TNote> listeners;
		if (!GenericNotificationCenter<TType, TNote>.Listeners.TryGetValue(type, out listeners))
		{
			return;
		}
		TNote note = new TNote();
		note.type = type;
		note.data = data;
		listeners(note);
	}
}
