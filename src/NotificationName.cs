/*
 * Shows the attached ScreenBase each time a ShowEnterNameDialog notification arrives; the listener
 * is added in Awake and removed in OnDestroy, and the notification's data is not read.
 */
using UnityEngine;

public class NotificationName : MonoBehaviour
{
    ScreenBase screen;

    UILabel label;


    public GameObject SectionDialogButton;
    public GameObject SectionErrorButton;

    void Awake()
    {
        label = GetComponentInChildren<UILabel>();
        screen = GetComponent<ScreenBase>();

        NotificationCenter.AddListener(OnShowNameNotification, NotificationType.ShowEnterNameDialog);
    }

    private void OnDestroy()
    {
        NotificationCenter.RemoveListener(OnShowNameNotification, NotificationType.ShowEnterNameDialog);
    }

    public void OnShowNameNotification(Notification note)
    {
        screen.Show();
    }
}
