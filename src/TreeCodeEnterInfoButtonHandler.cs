/*
 * On click, opens the EnterCodeInfo menu and hides the parent panel.
 */
using UnityEngine;

public class TreeCodeEnterInfoButtonHandler : MonoBehaviour
{
    private void OnClick()
    {
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.EnterCodeInfo);
        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
