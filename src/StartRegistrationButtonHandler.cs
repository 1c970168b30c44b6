/*
 * Registers the name the player types. An empty label or the placeholder "Namn..." shows a warning
 * instead of calling the server. Only an UpdateDone answer closes the parent screen. A taken name
 * or an error shows the message panel and leaves the screen open, and the other answers are only
 * logged.
 */
using System;
using UnityEngine;

public class StartRegistrationButtonHandler : MonoBehaviour {

    public UILabel Label;
    public GameObject UIWarning;
    public MessageCodeCap UIMessage;

    public ScreenBase RegScreen;
    public StartRegistrationButtonHandler() {
    }
    // Use this for initialization
    private void Start() {
        // The warning is hidden only here, so nothing in this class hides it after a later valid
        // click.
        this.UIWarning.SetActive(false);
    }

    private void OnClick() {
        if (Label.text == string.Empty || Label.text == "Namn...") {
            this.UIWarning.SetActive(true);
            return;
        }

        ServerGiftManager.Instance.RegisterSantaName(Label.text, new Action<ServerGiftManager.RegistrationStates>((state) =>
        {
            switch (state) {
                case ServerGiftManager.RegistrationStates.UpdateDone:
                    transform.parent.GetComponent<ScreenBase>().Hide();
                    Debug.Log("new");
                    break;
                case ServerGiftManager.RegistrationStates.Old:
                    Debug.Log("Old");
                    break;
                case ServerGiftManager.RegistrationStates.SantaNameNotUnique:
                    UIMessage.LabelMessage.text = "Tyvärr är namnet redan upptaget";
                    UIMessage.GetComponent<ScreenBase>().Show();
                    // Forces the message panel fully opaque after Show; the Error branch does not
                    // do this.
                    UIMessage.GetComponent<UIPanel>().alpha = 1;
                     Debug.Log("SantaNameNotUnique");
                    break;
                case ServerGiftManager.RegistrationStates.IdentificatorNotIsset:
                    Debug.Log("IdentificatorNotIsset");
                    break;
                case ServerGiftManager.RegistrationStates.ContactsIsNotEnough:
                    Debug.Log("ContactsIsNotEnough");
                    break;
                case ServerGiftManager.RegistrationStates.Error:
                    UIMessage.LabelMessage.text = "Okänt fel";
                    UIMessage.GetComponent<ScreenBase>().Show();
                    Debug.Log("Error");
                    break;
            }
        }));
    }
}
