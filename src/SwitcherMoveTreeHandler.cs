/*
 * Shows UICompany and hides UICreastmasTrees every time the object is enabled, and swaps to
 * UICreastmasTrees on click.
 */
using UnityEngine;

public class SwitcherMoveTreeHandler : MonoBehaviour {
    public ScreenBase UICompany;
    public ScreenBase UICreastmasTrees;

    void OnAwake()
    {
        UICompany.Show();
        UICreastmasTrees.Hide();

    }



    void OnEnable()
    {
        UICompany.Show();
        UICreastmasTrees.Hide();
    }

    void OnClick () {

        UICompany.Hide();   
        UICreastmasTrees.Show();

	}
}
