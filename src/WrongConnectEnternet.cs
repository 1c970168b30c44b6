/*
 * A dismissable message screen that starts hidden through ScreenBase and is hidden again by its
 * close button. The panel's alpha is raised to 1 one second after start.
 */
using UnityEngine;
using System.Collections;

public class WrongConnectEnternet : MonoBehaviour
{
    public UILabel LabelMessage;
    public UIButton CloseButton;

    // Use this for initialization
    void Start()
    {
        GetComponent<ScreenBase>().Hide();
        CloseButton.onClick.Add(new EventDelegate(OnClose));
        StartCoroutine(AlphaActive());

    }

    public IEnumerator AlphaActive()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<UIPanel>().alpha = 1;
    }

    private void OnClose()
    {
        GetComponent<ScreenBase>().Hide();
    }
}
