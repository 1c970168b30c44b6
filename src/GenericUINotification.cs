/// <summary>
/// This script is placed on the Generic UI prefab, the UI dialog that appears on various instances, e.g. on recieving a badge. The script handles
/// displaying the dialog on the NotificationCenter receiving a message encapsulated by the Notification class.
/// </summary>
using UnityEngine;

public class GenericUINotification : MonoBehaviour
{
    private ScreenBase screen;
    private UILabel label;
    public GameObject SectionDialogButton;
    public GameObject SectionErrorButton;

    /// <summary>
    /// Listeners are added here and removed in OnDestroy, so this object handles the three
    /// notification types for as long as it exists.
    /// </summary>
    private void Awake()
    {
        label = GetComponentInChildren<UILabel>();
        screen = GetComponent<ScreenBase>();

        Debug.Log("AddListener");
        NotificationCenter.AddListener(OnShowGenericNotification, NotificationType.ShowGenericNotification);
        NotificationCenter.AddListener(ShowDialogNotification, NotificationType.ShowDialogNotification);
        NotificationCenter.AddListener(ShowDialogNotificationError, NotificationType.ShowDialogNotificationError);
    }

    private void OnDestroy()
    {
        NotificationCenter.RemoveListener(OnShowGenericNotification, NotificationType.ShowGenericNotification);
        NotificationCenter.RemoveListener(ShowDialogNotification, NotificationType.ShowDialogNotification);
        NotificationCenter.RemoveListener(ShowDialogNotificationError, NotificationType.ShowDialogNotificationError);
    }

    public void OnShowGenericNotification(Notification note)
    {

        // note.data is cast to string, so a notification carrying non-null data of another type
        // throws InvalidCastException here.
        label.text = ((string)note.data);

        screen.Show();
        // Invoke calls the screen's Hide method by name after 3 seconds, so this message closes
        // itself without any button.
        screen.Invoke("Hide", 3);
    }

    /// <summary>
    /// The dialog and error button sections are switched as a pair, so only one of them is visible
    /// at a time.
    /// </summary>
    public void ShowDialogNotification(Notification note)
    {
        label.text = ((string)note.data);
        screen.Show();

        SectionDialogButton.SetActive(true);
        SectionErrorButton.SetActive(false);
    }
    /// <summary>
    /// Only the dialog section is turned off here; the error section keeps whatever state it had.
    /// </summary>
    public void CloseDialogNotification()
    {
        SectionDialogButton.SetActive(false);
        screen.Hide();
    }

    /// <summary>
    /// Both sections are turned off before hiding, so neither is visible until a Show method picks
    /// one again.
    /// </summary>
    public void CloseAccessDialogNotificationWithYes()
    {
        SectionDialogButton.SetActive(false);
        SectionErrorButton.SetActive(false);
        screen.Hide();
    }


    public void ShowDialogNotificationError(Notification note)
    {

        label.text = ((string)note.data);
        screen.Show();

        SectionDialogButton.SetActive(false);
        SectionErrorButton.SetActive(true);
    }
}
