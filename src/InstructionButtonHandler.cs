/*
 * On click, opens the instructions menu through the cached menu script and hides the parent panel.
 */
using UnityEngine;

public class InstructionButtonHandler : MonoBehaviour
{
    private NGUIMenuScript hNGUIMenuScript;

    /// <summary>
    /// Static, so one value is shared by every instance and can be read without a reference to this
    /// component.
    /// </summary>
    public static bool FirstPlay = false;

    // Use this for initialization
    private void Start()
    {
        hNGUIMenuScript =
            (NGUIMenuScript) GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
    }

    private void OnClick()
    {
        hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.InstructionsMenu);

        NGUITools.SetActive(transform.parent.gameObject, false);
    }
}
