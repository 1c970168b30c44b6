/// <summary>
/// A notice of the game's core events, such as ConnectivityPollManager's ConnectivityChange.
/// </summary>
public class CoreNotification : GenericNotification<CoreNotificationType>
{
}
