/*
 * Runs the age and consent confirmation. The agree button's click calls ClickOk. Once both
 * checkboxes are ticked, it asks ServerGiftManager to record the age. When the reply is "1", it
 * moves on to registration.
 */
using UnityEngine;

public class AgHandler : MonoBehaviour
{
    public ScreenBase BaseAgePopup;
    public GameObject UIWarning;
    public MessageCodeCap UIMessage;
    public ScreenBase RegScreen;
    public CheckBoxConditionsHandler CheckBoxConditionsHandler;
    public CheckBoxConditionsHandler CheckBoxAgeHandler;
    public UIButton ButtonAgree;

    void Start()
    {
        // Registers ClickOk in code, so no Inspector binding on ButtonAgree is needed.
        ButtonAgree.onClick.Add(new EventDelegate(ClickOk));

        UIWarning.SetActive(false);
    }

    private void ClickOk()
    {
        // If either checkbox is unticked, the click does nothing and shows nothing.
        if (CheckBoxConditionsHandler.Check && CheckBoxAgeHandler.Check)
        {
            ServerGiftManager.Instance.SetAgeAction(state =>
            {
                switch (state.ToString())
                {
                    // Only a state that renders as "1" moves on. It marks age as confirmed, hides
                    // this popup, shows registration and starts the name dialog. Any other reply
                    // is ignored.
                    case "1":
                        LoginManager.Instance.Age = true;
                        BaseAgePopup.Hide();
                        RegistrationManager.Instance.Registration.SetActive(true);
                        // The coroutine runs on this component, so it stops if this GameObject is
                        // deactivated.
                        StartCoroutine(RegistrationManager.Instance.EnterNameDialog());
                        break;
                    default:
                        break;
                }
            });
        }
    }
}
