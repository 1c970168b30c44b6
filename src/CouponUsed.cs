/*
 * Drives a coupon-used popup. One second after Start it makes its UIPanel fully opaque and hides
 * its ScreenBase. One second after that it activates LoginManager.Instance.BackMessageCoupone. The
 * close button, wired in Start, runs OnClose, which deactivates the active coupon buttons, writes
 * 0 to the CloseEnterNumber and GetCoupon prefs and hides the screen; only the step in between
 * depends on the menu's popup state.
 */
using UnityEngine;
using System.Collections;

public class CouponUsed : MonoBehaviour
{
	public UILabel LabelMessage;
	public UIButton CloseButton;

	private void Start()
	{
		StartCoroutine(AlphaActive());

        CloseButton.onClick.Add(new EventDelegate(OnClose));
	}

    public IEnumerator AlphaActive()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<UIPanel>().alpha = 1f;
        GetComponent<ScreenBase>().Hide();
        yield return new WaitForSeconds(1f);
        LoginManager.Instance.BackMessageCoupone.SetActive(true);
    }

    private void OnClose()
    {

        // The Menu and GameOver branches do identical work. Any other state skips the warning log
        // and instead calls LoginManager.Instance.OnClickOkLevelDone after the prefs are written.
        if (NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.Menu)
        {

            foreach (ButtonWithTwoStates button in LoginManager.Instance.ButtonsCoupon)
            {
                // Only buttons whose own GameObject is active are deactivated; inactive ones are
                // left as they are.
                if (button.gameObject.activeSelf)
                {
                    button.DeactivateButton();
                }
            }
            PlayerPrefs.SetInt("CloseEnterNumber", 0);
            PlayerPrefs.SetInt("GetCoupon", 0);
            Debug.LogWarning("SendCouponFlse");
        }
        else if (NGUIMenuScript.Instance.CurStatePopup == NGUIMenuScript.StatesMenuForPopup.GameOver)
        {
            foreach (ButtonWithTwoStates button in LoginManager.Instance.ButtonsCoupon)
            {
                if (button.gameObject.activeSelf)
                {
                    button.DeactivateButton();
                }
            }
            PlayerPrefs.SetInt("CloseEnterNumber", 0);
            PlayerPrefs.SetInt("GetCoupon", 0);
            Debug.LogWarning("SendCouponFlse");
        }
        else
        {
            foreach (ButtonWithTwoStates button in LoginManager.Instance.ButtonsCoupon)
            {
                if (button.gameObject.activeSelf)
                {
                    button.DeactivateButton();
                }
            }

            PlayerPrefs.SetInt("CloseEnterNumber", 0);
            PlayerPrefs.SetInt("GetCoupon", 0);
            LoginManager.Instance.OnClickOkLevelDone();
        }
        GetComponent<ScreenBase>().Hide();
    }


}
