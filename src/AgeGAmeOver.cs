/*
 * On click, hides the ScreenBase on the parent object and deactivates the start and menu buttons.
 */
using UnityEngine;


public class AgeGAmeOver : MonoBehaviour
{
    public UIButton ButtonStart;
    public UIButton ButtonMenu;

    void OnClick()
    {
        transform.parent.GetComponent<ScreenBase>().Hide();
        ButtonStart.gameObject.SetActive(false);
        ButtonMenu.gameObject.SetActive(false);
    }
}
