/*
 * Message popup that hides its ScreenBase on Start, hooks the close button to hide it again, and
 * raises its UIPanel alpha to 1 after one second.
 */
using UnityEngine;
using System.Collections;

public class MessageCodeCap : MonoBehaviour
{
    public UILabel LabelMessage;
    public UIButton CloseButton;
	// Use this for initialization
	void Start () {
        this.GetComponent<ScreenBase>().Hide();
        CloseButton.onClick.Add(new EventDelegate(OnClose));
        StartCoroutine(AlphaActive());
	}
	

    public IEnumerator AlphaActive()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<UIPanel>().alpha = 1f ;
    }

    private void OnClose()
    {
        this.GetComponent<ScreenBase>().Hide();
    }
}
