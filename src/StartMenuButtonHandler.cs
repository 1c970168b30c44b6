/*
 * Calls InGameScriptCS.LoadStartSanta on click, with no state checks.
 */
using UnityEngine;

public class StartMenuButtonHandler : MonoBehaviour {
	void OnClick () {
        InGameScriptCS.Instance.LoadStartSanta();
    }
}
