/*
 * On click, sets an ancestor's y to 88 and keeps its x and z. That ancestor is the grandparent
 * when it is named "CouponPopup" or "CouponPopupWrongNumber", and the great-grandparent otherwise.
 */
using UnityEngine;

public class TriggerEnterInput : MonoBehaviour
{
    public void OnClick()
    {
        if (this.transform.parent.parent.name == "CouponPopup" || this.transform.parent.parent.name == "CouponPopupWrongNumber")
        {

            Debug.Log(this.transform.parent.parent.name + "!!!!");
            this.transform.parent.parent.localPosition = new Vector3(transform.parent.parent.localPosition.x,88f, transform.parent.parent.localPosition.z);
        }
        else
        {
            this.transform.parent.parent.parent.localPosition = new Vector3(transform.parent.parent.parent.localPosition.x,88f, transform.parent.parent.parent.localPosition.z);
        }

    }
}
