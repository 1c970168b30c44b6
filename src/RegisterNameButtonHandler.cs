/*
 * Sends the typed name to the server for registration. An empty label or the placeholder text
 * "Namn..." is rejected and shows a warning instead. The server's answer is only logged, and the
 * parent screen is hidden whatever the outcome, including a taken name or an error.
 */
using System;
using UnityEngine;

public class RegisterNameButtonHandler : MonoBehaviour
{

    public UILabel Label;
    public GameObject UIWarning;

    public RegisterNameButtonHandler() {
    }
    // Use this for initialization
    private void Start() {
        // The warning starts hidden and is shown only by an invalid click; nothing here hides it
        // again.
        this.UIWarning.SetActive(false);
    }

    private void OnClick() {
        if (Label.text == string.Empty || Label.text == "Namn...") {
            this.UIWarning.SetActive(true);
            return;
        }

        ServerGiftManager.Instance.RegisterSantaName(Label.text, new Action<ServerGiftManager.RegistrationStates>((state) =>
        {
            Debug.Log(state);
            switch (state)
            {
                case ServerGiftManager.RegistrationStates.UpdateDone:
                    Debug.Log("UpdateDone");
                    break;
                case ServerGiftManager.RegistrationStates.Old:
                    Debug.Log("Old");
                    break;
                case ServerGiftManager.RegistrationStates.SantaNameNotUnique:
                    Debug.Log("SantaNameNotUnique");
                    break;
                case ServerGiftManager.RegistrationStates.IdentificatorNotIsset:
                    Debug.Log("IdentificatorNotIsset");
                    break;
                case ServerGiftManager.RegistrationStates.ContactsIsNotEnough:
                    Debug.Log("ContactsIsNotEnough");
                    break;
                case ServerGiftManager.RegistrationStates.Error:
                    Debug.Log("Error");
                    break;
            }


            // This runs inside the callback, so the screen closes only once the server has
            // answered.
            transform.parent.GetComponent<ScreenBase>().Hide();
            Debug.LogWarning(state);
        }));
    }

}
