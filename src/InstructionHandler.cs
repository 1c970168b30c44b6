/*
 * On click, opens the instructions menu through the menu script cached in Start and hides the
 * parent panel.
 */
using UnityEngine;

public class InstructionHandler : MonoBehaviour
{
    private NGUIMenuScript hNGUIMenuScript;

    // Use this for initialization
    private void Start()
    {
        // Needs a GameObject named "UI Root (2D)" at Start.
        hNGUIMenuScript =
            (NGUIMenuScript) GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
    }

    private void OnClick()
    {
        hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.InstructionsMenu);

        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
