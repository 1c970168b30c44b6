/*
 * The home button closes the Congratulations menu and then opens the MainMenuNew menu through the
 * shared NGUIMenuScript instance.
 */
using UnityEngine;

public class UICongratulations : MonoBehaviour
{
    public UIButton ButtonHome;
	// Use this for initialization
	void Start ()
	{
        ButtonHome.onClick.Add(new EventDelegate(OnHome));
	}

    void OnHome()
    {
        NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.Congratulations);
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.MainMenuNew);
    }
}
