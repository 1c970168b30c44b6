/*
 * Renames the player on the server from a label. After most answers the label is reset to its
 * placeholder "Nytt namm...", so a later click with untouched text returns straight to the main
 * menu. An empty or placeholder label skips the server and goes back to the menu, and a successful
 * update also returns there.
 */
using System;
using UnityEngine;

public class RenameButtonHandler : MonoBehaviour
{

    public UILabel Label;
    public MessageCodeCap UIMessage;
    public RenameButtonHandler() {
    }
    // Use this for initialization
    private void Start() {
    }

    private void OnClick() {
        // The placeholder counts as no input, so nothing is sent and the rename screen simply
        // closes.
        if (Label.text == string.Empty || Label.text == "Nytt namm...") {
            NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.Menu);
            NGUITools.SetActive(transform.parent.gameObject, false);
            return;
        }

        ServerGiftManager.Instance.RegisterSantaName(Label.text, new Action<ServerGiftManager.RegistrationStates>((state) =>
        {
            switch (state)
            {
                case ServerGiftManager.RegistrationStates.UpdateDone:
                    NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.Menu);
                    NGUITools.SetActive(transform.parent.gameObject, false);
                    Debug.Log("UpdateDone");
                    Label.text = "Nytt namm...";
                    break;
                // An Old answer only logs; the label keeps the typed name and the screen stays
                // open.
                case ServerGiftManager.RegistrationStates.Old:
                    Debug.Log("Old");
                    break;
                case ServerGiftManager.RegistrationStates.SantaNameNotUnique:
                    // A taken name or an unknown error shows the message panel but keeps the
                    // rename screen open for another try.
                    UIMessage.LabelMessage.text = "Tyvärr är namnet redan upptaget";
                    UIMessage.GetComponent<ScreenBase>().Show();
                    Label.text = "Nytt namm...";
                    Debug.Log("SantaNameNotUnique");
                    break;
                case ServerGiftManager.RegistrationStates.IdentificatorNotIsset:
                    Debug.Log("IdentificatorNotIsset");
                    Label.text = "Nytt namm...";
                    break;
                case ServerGiftManager.RegistrationStates.ContactsIsNotEnough:
                    Debug.Log("ContactsIsNotEnough");
                    Label.text = "Nytt namm...";
                    break;
                case ServerGiftManager.RegistrationStates.Error:
                    UIMessage.LabelMessage.text = "Okänt fel";
                    UIMessage.GetComponent<ScreenBase>().Show();
                    Label.text = "Nytt namm...";
                    break;
            }

           

            Debug.LogWarning(state);
        }));
    }

}
