/*
 * Keeps one holder alive across scene loads; the first spawns the addons prefab as its child, and
 * later copies destroy themselves.
 */
using UnityEngine;

public class AddonsHandler : MonoBehaviour {
	[SerializeField]
	private GameObject _addons;

	static private AddonsHandler _instance;

	internal void Start () {
		if(_instance){
			Destroy(this.gameObject);
		}else{
			_instance = this;
			GameObject tempAddons = Instantiate(_addons);
			tempAddons.transform.parent = transform;
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
