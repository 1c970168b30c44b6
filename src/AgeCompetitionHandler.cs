/*
 * On click, opens the menu chosen in the Inspector, hides the parent panel and activates the
 * registration age popup.
 */
using UnityEngine;

public class AgeCompetitionHandler : MonoBehaviour
{
    public NGUIMenuScript.NGUIMenus MenuTransaction;

    private void OnClick()
    {
        NGUIMenuScript.Instance.ShowMenu(MenuTransaction);
        NGUITools.SetActive(transform.parent.gameObject, false);
        RegistrationManager.Instance.PopupAge.gameObject.SetActive(true);
    }
}
