/// <summary>
/// Notification types: Generic notification, Message Box, Enter Name
/// </summary>
public enum NotificationType
{
    /// <summary>
    /// Members rely on implicit numbering; adding one mid-list renumbers all later members.
    /// </summary>
    ShowGenericNotification,
    ShowDialogNotification,
    ShowDialogNotificationError,
    ShowEnterNameDialog,
    ShowEnterCode,
    ShowEnterWrong,
    ShowInternetWrong
}
