/*
 * On click, opens the LiderboardInfo menu and hides the parent panel.
 */
using UnityEngine;

public class LiderboardInfoButtonHandler : MonoBehaviour
{
    private void OnClick()
    {
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.LiderboardInfo);
        
        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
