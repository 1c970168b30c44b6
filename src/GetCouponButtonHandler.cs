/*
 * Raises the menu's GetCoupon flag and opens LoginManager's coupon number screen on click.
 */
using UnityEngine;

public class GetCouponButtonHandler : MonoBehaviour {
    void OnClick() {
        NGUIMenuScript.Instance.GetCoupon = true;
        LoginManager.Instance.CouponGetEnterNumber.Show();
    }
}
