/*
 * Switches to the Settings menu, hides the button's parent panel and fills NameSanta with the
 * registration manager's current name. The name is read at each click, so a rename shows up the
 * next time Settings opens.
 */
using UnityEngine;

public class SettingsNewButtonHandler : MonoBehaviour {
    private NGUIMenuScript hNGUIMenuScript;

    public UILabel NameSanta;

    // Use this for initialization
    void Start () {
        hNGUIMenuScript = (NGUIMenuScript) GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
	}
	
	void OnClick () {
        hNGUIMenuScript.ShowMenu(NGUIMenuScript.NGUIMenus.Settings);
        NGUITools.SetActive(transform.parent.gameObject, false);
        NameSanta.text = RegistrationManager.Instance.CurName;
    }
}
