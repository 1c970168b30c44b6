/*
 * Holds the login and coupon popups as a scene-wide singleton and wires them up in Start and in
 * the delayed Init coroutine. It finishes a level either by returning to level selection or by
 * opening the coupon number screen. Start also caches the player's mileage and powerup
 * controllers, which OnClickOkLevelDone reads to add each run to the running totals. An age query
 * to the server sets registration as age-active when it answers "1". Other handlers read its
 * public flags, such as Age and LoginOpen, and show its screens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LoginManager : MonoBehaviour {

    public enum StateCountryTelephoneCode
    {
        Sweden,
        Ukraine,
        Iceland
    }

    public bool StartNoNumberCompetitions = false;

    /// <summary>
    /// Assigned in Start rather than Awake, so it is null for any script that reads it before this
    /// Start has run.
    /// </summary>
    public static LoginManager Instance;

    public ScreenBase CurScreenCodeEnter;
    public ScreenBase WrongLoginConnect;
    public ScreenBase WrongNumberPhone;
    public ScreenBase CouponBase;
    public ScreenBase CouponNumberWronge;
    public ScreenBase Login;

    public GameObject BackMessageCoupone;

    public ScreenBase ScreenCouponeGet;


    public List<UILabel> LabelsAfter28;
    public List<UILabel> Labels;

    public UIAnchor AnchorGameOverBack;
    public List<GameObject> CouponeObjects;


    public ScreenBase EnterCode;

    public ScreenBase EnterCodeWrong;

    public ScreenBase EnterCodeInternetError;

    public ScreenBase CouponGetEnterNumber;
    public ScreenBase CouponGetEnterNumberWrong;
    public ScreenBase CouponGetEnterNumberNoConnect;

    public List<ButtonWithTwoStates> ButtonsCoupon;

    /// <summary>
    /// Set by PublicButtonHandler when it opens the login popup, and cleared by HidePopupHandler
    /// when that popup is closed.
    /// </summary>
    public bool LoginOpen = false;

    public ScreenBase WrongConnectMessages;
    public ScreenBase WrongMessages;
    public ScreenBase GreatingMessages;
    public ScreenBase StartLevelMessages;
    public ScreenBase PopupLifeEndMessages;

    public StateCountryTelephoneCode CurStateCountryCodePhone;

    public bool GetCoupon = false;
    public DateTime TimeOverCompany;
    public bool OVERCOMPANY = false;
    public PowerupsMainControllerCS hPowerupsMainControllerCS;
    private ControllerScriptCS hControllerScriptCS;

    public ScreenBase TutorDone;

    /// <summary>
    /// MenuButtonHandler and StartButtonHandler ignore clicks while this is false.
    /// </summary>
    public bool Age;

    /// <summary>
    /// Makes the same return to level selection as OnClickOkLevelDone's first branch, but without
    /// hiding the notification or adding the run to the totals.
    /// </summary>
    public void CouponeClosedWin()
    {
        NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.None;
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.ChangeLevel);
        NGUIMenuScript.Instance.toggleHUDGroupState(false, false);
        InGameScriptCS.Instance.bGamePaused = true;
        DefaultPositionPlayerAndWorld();
        PlayerControllerLevels.Instance.UpdatePlayerPosition();
    }

    /// <summary>
    /// A stored GetCoupon of 0 goes straight to level selection; PlayerPrefs also returns 0 when
    /// the key was never written. Any other value opens the coupon number screen instead. The
    /// totals are added in both cases.
    /// </summary>
    public void OnClickOkLevelDone()
    {
        if (PlayerPrefs.GetInt("GetCoupon") == 0)
        {
            TooltipLastterController.Instance.NotificaionHide();
            NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.None;
            NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.ChangeLevel);
            NGUIMenuScript.Instance.toggleHUDGroupState(false, false);
            InGameScriptCS.Instance.bGamePaused = true;
            DefaultPositionPlayerAndWorld();
            PlayerControllerLevels.Instance.UpdatePlayerPosition();
        }
        else
        {
            TooltipLastterController.Instance.NotificaionHide();
            CouponGetEnterNumber.Show();
        }
        PlayerControllerLevels.Instance.AllDistance += (int)hControllerScriptCS.getCurrentMileage();
        PlayerControllerLevels.Instance.AllGifts += hPowerupsMainControllerCS.getCurrencyUnits();
        // Points are the mileage plus three per currency unit, truncated, plus the word points.
        // For example, 1200.7 mileage, 15 units and 40 word points give (int)(1200.7 + 45) + 40 =
        // 1285.
        PlayerControllerLevels.Instance.AllPoint += (int)(hControllerScriptCS.getCurrentMileage() + hPowerupsMainControllerCS.getCurrencyUnits() * 3) + TooltipLastterController.Instance.PontWords;
    }

    public void DefaultPositionPlayerAndWorld()
    {
    }

    public bool OverLogin()
    {
        return true;
    }

    public bool OverCoupone()
    {
        return false;
    }

    void Start() {
        Instance = this;
        // Resets the stored level to 1 on every scene start.
        PlayerPrefs.SetInt("Level", 1);
        TouchScreenKeyboard.hideInput = true;
        StartCoroutine(Init());
        hControllerScriptCS = (ControllerScriptCS)GameObject.Find("Player").GetComponent(typeof(ControllerScriptCS));
        hPowerupsMainControllerCS = (PowerupsMainControllerCS)GameObject.Find("Player").GetComponent(typeof(PowerupsMainControllerCS));

        // The server's answer arrives through this callback. Only "1" changes state; any other
        // value leaves AgeActive as it was.
        ServerGiftManager.Instance.GetAgeAction(new Action<object>((object state) =>
        {
            string age = state.ToString();
            switch (age)
           {
                case "1":
                    RegistrationManager.Instance.AgeActive = true;
                    break;
                case "0":
                    break;
            }
        }));

        // OverLogin returns true here, so the Labels are hidden and LabelsAfter28 keep their scene
        // state.
        if (OverLogin())
        {
            foreach (UILabel label in Labels)
            {
                label.gameObject.SetActive(false);
            }
       }
        else
        {
            foreach (UILabel label in Labels)
            {
                label.gameObject.SetActive(true);
            }
            foreach (UILabel label in LabelsAfter28)
            {
                label.gameObject.SetActive(false);
            }
        }

        // When OverCoupone is true, the coupon objects are hidden, the game-over back anchor gets
        // a 0.08 vertical offset and the coupon number screen is destroyed. OverCoupone returns
        // false here, so this does not run.
        if (OverCoupone())
        {
            foreach (GameObject couponObject in CouponeObjects)
            {
                couponObject.gameObject.SetActive(false);
            }
            AnchorGameOverBack.relativeOffset = new Vector2(0.0f,0.08f);
            Destroy(CouponGetEnterNumber.gameObject);
        }
    
    }

    /// <summary>
    /// Waits one second first. Only if WrongLoginConnect was not set in the Inspector does it look
    /// up each popup by object name and hide the error and greeting ones. Otherwise nothing is
    /// looked up, and the other fields keep their Inspector values.
    /// </summary>
    IEnumerator Init()
    {
        yield return new WaitForSeconds(1);

        if (WrongLoginConnect != null)
        {
            yield return new WaitForSeconds(1);
        }
        else
        {
            WrongLoginConnect = (ScreenBase)GameObject.Find("CouponPopupWrongNoConnect1").GetComponent(typeof(ScreenBase));
            WrongNumberPhone = (ScreenBase)GameObject.Find("CouponPopupWrongNumber").GetComponent(typeof(ScreenBase));
            CouponBase = (ScreenBase)GameObject.Find("CouponPopup").GetComponent(typeof(ScreenBase));
            Login = (ScreenBase)GameObject.Find("LoginPopup").GetComponent(typeof(ScreenBase));

            GreatingMessages = (ScreenBase)GameObject.Find("MessageGrearting").GetComponent(typeof(ScreenBase));
            StartLevelMessages = (ScreenBase)GameObject.Find("StartLevelMessages").GetComponent(typeof(ScreenBase));

            EnterCode = (ScreenBase)GameObject.Find("CodeEnter").GetComponent(typeof(ScreenBase));
            EnterCodeWrong = (ScreenBase)GameObject.Find("CodeEnterWrong").GetComponent(typeof(ScreenBase));
            EnterCodeInternetError = (ScreenBase)GameObject.Find("CodeEnterWrongNoConnect").GetComponent(typeof(ScreenBase));

            // Binds the coupon number screen to the same CouponPopup object as CouponBase.
            CouponGetEnterNumber = (ScreenBase)GameObject.Find("CouponPopup").GetComponent(typeof(ScreenBase));
            EnterCodeWrong = (ScreenBase)GameObject.Find("CodeEnterWrong").GetComponent(typeof(ScreenBase));
            EnterCodeInternetError = (ScreenBase)GameObject.Find("CodeEnterWrongNoConnect").GetComponent(typeof(ScreenBase));



            Instance = this;
            WrongLoginConnect.Hide();
            WrongNumberPhone.Hide();
            GreatingMessages.transform.GetComponent<UIPanel>().alpha = 1.0f;
            GreatingMessages.Hide();
            // These two are never looked up by name, so they must be assigned in the Inspector
            // before this runs.
            CouponGetEnterNumberWrong.Hide();
            CouponGetEnterNumberNoConnect.Hide();
            yield return new WaitForSeconds(1);
        }
    }

    void OnEnable()
    {
        
    }

}
