using UnityEngine;

public class TestCrashDetection : MonoBehaviour {

	GameObject go;

	// Use this for initialization
	void Start () {
		// go is private, not serialized and never assigned, so this throws NullReferenceException
		// on Start.
		go.SetActive(false);
	}
}
