using UnityEngine;

/// <summary>
/// Carries no behaviour: Start and Update are both empty.
/// </summary>
public class UIFacebook : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
