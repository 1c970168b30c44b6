/*
 * On click, opens the MovementInfo menu and hides the parent panel.
 */
using UnityEngine;

public class MovementInfoButtonHandler : MonoBehaviour
{
    private void OnClick()
    {
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.MovementInfo);
        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
