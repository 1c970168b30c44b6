/*
 * When clicked, hides the ScreenBase on the parent transform's object.
 */
using UnityEngine;

public class MessageLogin : MonoBehaviour {

	void OnClick()
    {
        transform.parent.GetComponent<ScreenBase>().Hide();
    }
    
}
