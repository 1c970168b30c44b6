/*
 * Hides UICreastmasTrees and shows UICompany on click.
 */
using UnityEngine;

public class SwitcherMoveCompaingHandler : MonoBehaviour {
    public ScreenBase UICompany;
    public ScreenBase UICreastmasTrees;

    void OnClick () {
        UICreastmasTrees.Hide();
        UICompany.Show();
    }
}
