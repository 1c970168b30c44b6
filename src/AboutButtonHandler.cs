/*
 * On click, opens the About page, hides the parent panel and sets the menu script's popup state to
 * About.
 */
using UnityEngine;

public class AboutButtonHandler : MonoBehaviour
{
    private void OnClick()
    {
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.AboutPage);
        NGUITools.SetActive(transform.parent.gameObject, false);
        NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.AboutPage;
    }
}
