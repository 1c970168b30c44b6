/// <summary>
/// A notice posted through a GenericNotificationCenter: its type and the data posted with it.
/// </summary>
public class GenericNotification<T>
{
	public T type;

	/// <summary>
	/// What the poster sent along, or null. GenericUINotification casts it to string.
	/// </summary>
	public object data;
}
