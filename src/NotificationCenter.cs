using UnityEngine;

/// <summary>
/// A Notification is a custom generic class containing the identifier of the sender, the identifier of the notification,
/// and the data of the notification.
/// </summary>
public class Notification : GenericNotification<NotificationType>
{

}

/// <summary>
/// The NotificationCenter sends out notifications on a global scope to every listener registered for a notification type.
/// </summary>
public class NotificationCenter : GenericNotificationCenter<NotificationType, Notification>
{

}
