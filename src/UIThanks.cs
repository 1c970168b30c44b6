/*
 * Thanks screen reachable through a static Instance, which is set in both Awake and Start. When it
 * is enabled and the GetCoupon preference equals 1, it waits half a second and then shows the
 * coupon number entry popup.
 */
using UnityEngine;
using System.Collections;

public class UIThanks : MonoBehaviour {
	public static UIThanks Instance { get; private set; }
	public GameObject First;
	public GameObject Second;

	private float _wait = -1;

	internal void Awake() {
		Instance = this;
	}
	internal void Start() {
		Instance = this;
	}

    void OnEnable()
    {
        if(PlayerPrefs.GetInt("GetCoupon")==1)
        StartCoroutine(CouponePopup());
    }

    IEnumerator CouponePopup()
    {
        yield return new WaitForSeconds(0.5f);
        LoginManager.Instance.CouponGetEnterNumber.Show();
    }

	void Update() {
		if(_wait > 0.1f && Time.timeSinceLevelLoad > _wait) {
			_wait = -1f;
		}
	}

	public void OnShow () {

	}
}
