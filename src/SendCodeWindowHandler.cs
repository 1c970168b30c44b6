/*
 * On click, closes the CreastmasTree menu and then opens the EnterCode menu.
 */
using UnityEngine;

public class SendCodeWindowHandler : MonoBehaviour
{
    private NGUIMenuScript hNGUIMenuScript;

    // Use this for initialization
    private void Start()
    {
        hNGUIMenuScript =
            (NGUIMenuScript) GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
    }

    private void OnClick()
    {
        // This handler does not deactivate its parent. Closing the tree menu is the only thing
        // that removes the previous screen.
        NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.CreastmasTree);

        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.EnterCode);
    }
}
