/*
 * Runs the add-life popup shown on a ShowEnterCode notification. Depending on the stored
 * AddLifeStep, it offers a friend invite or a video ad, or goes straight to the game-over menu.
 * The player can redeem a code behind a captcha (ClickOk) or invite a friend by email
 * (ClickSendInvite); either success path ends in OnDone, which revives the player using collider
 * references found in Start. Closing goes through ClickClose, which opens the game-over menu and
 * reports score, coins and a combined value to analytics, while OnEnable resets AddLifeStep once
 * per day.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;

public class NotificationCodeEnter : MonoBehaviour
{
    ScreenBase screen;

    UILabel label;

    public enum StateGameOver
    {
        InviteFriends,
        ShowAd,
        None

    }

    public ScreenBase WrongCode;

    public GameObject GoInvite;
    public GameObject GoShowAd;

    /// <summary>
    /// Validates the captcha text; ClickOk calls it before any code is sent.
    /// </summary>
    public CapchaCheck Check;


    NGUIMenuScript hNGUIMenuScript;
    /// <summary>
    /// Found by object name in Start and used by OnDone, so the property stays null until Start has
    /// run.
    /// </summary>
    public PlayerSidesColliderScriptCS hPlayerSidesColliderScriptCS
    {
        get;
        private set;
    }

    public PlayerFrontColliderScriptCS hPlayerFrontColliderScriptCS
    {
        get;
        private set;
    }

    public UIInput emailFriend;
    public UIInput CodeEnter;
    public UIInput Captcha;

    public UIButton Ok;
    public UIButton SendInvite;
    public UIButton ShowAd;
    public UIButton Close;
    public UIInput InputMail;
    public StateGameOver CurStateGameOver;
    private bool DoneCaptcha;
    private bool DoneCode;

    public CheckBoxConditionsHandler CheckBoxConditionsHandler;

    /// <summary>
    /// Popup used to show email errors from ClickSendInvite.
    /// </summary>
    public MessageCodeCap UIMessage;


    /// <summary>
    /// Hiding here means the popup starts closed; the listener added here is removed again in
    /// OnDestroy.
    /// </summary>
    void Awake()
    {
        screen = GetComponent<ScreenBase>();
        screen.Hide();

        NotificationCenter.AddListener(OnShowEnterCode, NotificationType.ShowEnterCode);
    }

    private void OnDestroy()
    {
        NotificationCenter.RemoveListener(OnShowEnterCode, NotificationType.ShowEnterCode);
    }

    public void OnShowEnterCode(Notification note)
    {

        var AddLifeStep = 0;

        AddLifeStep = PlayerPrefs.GetInt("AddLifeStep", 0);

        AddLifeStep = 2;
        // Step 0 shows only the invite section and step 1 only the ad section; both keep the HUD
        // group on and go on to show this screen.
        if (AddLifeStep == 0)
        {
            GoInvite.SetActive(true);
            GoShowAd.SetActive(false);
            NGUIMenuScript.Instance.toggleHUDGroupState(true, true);
        }

        else if (AddLifeStep == 1)
        {
            GoInvite.SetActive(false);
            GoShowAd.SetActive(true);
            NGUIMenuScript.Instance.toggleHUDGroupState(true, true);

        }
        else if (AddLifeStep == 2)
        {
            // Step 2 hides both sections, turns the HUD group off and goes straight to the
            // game-over flow in ClickClose; the return skips showing this screen.
            GoInvite.SetActive(false);
            GoShowAd.SetActive(false);
            NGUIMenuScript.Instance.toggleHUDGroupState(false, false);

            ClickClose();
            return;
        }
        LoginManager.Instance.CurScreenCodeEnter = screen;
        screen.Show();


    }

    void Start()
    {

        Ok.onClick.Add(new EventDelegate(ClickOk));
        Close.onClick.Add(new EventDelegate(ClickClose));
        SendInvite.onClick.Add(new EventDelegate(ClickSendInvite));
        ShowAd.onClick.Add(new EventDelegate(ClickShowAd));



        // GameObject.Find returns null when no object has the name, and the GetComponent call on
        // it would then throw, so these scene objects must exist when Start runs.
        hPlayerSidesColliderScriptCS = (PlayerSidesColliderScriptCS)GameObject.Find("PlayerSidesCollider").GetComponent(typeof(PlayerSidesColliderScriptCS));
        hPlayerFrontColliderScriptCS = (PlayerFrontColliderScriptCS)GameObject.Find("PlayerFrontCollider").GetComponent(typeof(PlayerFrontColliderScriptCS));
        hNGUIMenuScript = (NGUIMenuScript)GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
        StartCoroutine(AlphaActive());
        StartCoroutine(TestAd());
    }

    private bool CheckingMail(string mail)
    {
        return new RegexUtilities().IsValidEmail(mail);
    }

    public void ClickSendInvite()
    {
        Debug.Log("ClickSendInvite");
        // Ska skicka ut ett invite som bjuder in kompisarna ;)
        if (!ConnectivityPollManager.HasInternet)
        {
            // When offline, the popup is hidden, the connection message is shown and the loading
            // indicator is closed, although this method does not open it itself.
            screen.Hide();
            LoginManager.Instance.WrongConnectMessages.Show();
            NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);
            return;
        }



        if (ConnectivityPollManager.HasInternet)
        {


            // An address that fails RegexUtilities.IsValidEmail never reaches the server; the user
            // gets the error popup instead.
            if (CheckingMail(emailFriend.value))
            {
                Debug.LogWarning(emailFriend.value);
                ServerGiftManager.Instance.SendInviteMailToserv(emailFriend.value, state =>
                {

                    Debug.LogWarning("!!! " + emailFriend.value);

                    // The response is turned into a string and surrounding double quotes are
                    // trimmed, so a quoted JSON string such as "ok" compares as ok.
                    string responseJson = state.ToString().Trim(new[] { '"' });

                    switch (responseJson.ToString())
                    {
                        case "ok":
                            // After a life is added, a positive life count moves AddLifeStep to 1,
                            // which shows the ad section next time, and revives the player; a
                            // count still at 0 closes to game over.
                            LifeManager.AddlifeInviteFriends();

                            if (LifeManager.Lifes > 0)
                            {
                                PlayerPrefs.SetInt("AddLifeStep", 1);
                                OnDone();
                                screen.Hide();
                                Debug.Log(">0");
                            }
                            else
                            {
                                ClickClose();
                                Debug.Log("0");
                            }
                            Debug.Log("ok");
                            break;
                        // Responses other than ok and already are only logged.
                        case "already":
                            UIMessage.LabelMessage.text = "This email adress is old";
                            UIMessage.GetComponent<ScreenBase>().Show();

                            break;
                    }
                    Debug.LogWarning(state);
                });

            }
            else
            {
                UIMessage.LabelMessage.text = "Not correct email adress";
                UIMessage.GetComponent<ScreenBase>().Show();
            }
        }
    }

    /// <summary>
    /// Only starts the ad; nothing in this class reacts to the ad's result.
    /// </summary>
    void ClickShowAd()
    {
        AdManager.Instance.PlayVideoAd();
    }

    IEnumerator TestAd()
    {
        yield return new WaitForSeconds(10);
    }

    /// <summary>
    /// Raises the panel alpha to 1 half a second after Start and after each OnEnable.
    /// </summary>
    IEnumerator AlphaActive()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<UIPanel>().alpha = 1f;
    }

    void ClickClose()
    {

        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.GameOver);
        // CouponUsed.OnClose branches on this popup state.
        NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.GameOver;
        screen.Hide();

        // Score is the truncated mileage. Crown sums mileage, three per currency unit and
        // PontWords before truncating: a mileage of 120.7 with 10 units and 5 PontWords gives 155.
        int score = (int)ControllerScriptCS.Instance.getCurrentMileage();
        int coins = PowerupsMainControllerCS.Instance.getCurrencyUnits();
        int crown = (int)(ControllerScriptCS.Instance.getCurrentMileage() + PowerupsMainControllerCS.Instance.getCurrencyUnits() * 3 + TooltipLastterController.Instance.PontWords);

        // Analytics are sent only when the Analitics instance tests true; the menu change above
        // happens either way.
        if (Analitics.Instance)
        {
            Analitics.Instance.SeeDataAnaliticsEvent(score, coins, crown);
        }
    }

    public void EnterDoneCaptcha()
    {
        Debug.Log("EnterDoneCaptcha");
        // Keeps x and z and moves the popup to world y 0; EnterCaptcha moves it to y 77.
        transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

    }

    public void EnterCaptcha()
    {
        transform.position = new Vector3(transform.position.x, 77f, transform.position.z);


    }

    private void OnEnable()
    {

        // Once per calendar day the add-life step is reset to 0. The date is kept as yyyymmdd,
        // so the same day of another month is a new day.
        System.DateTime dateTime = System.DateTime.Now;
        int today = dateTime.Year * 10000 + dateTime.Month * 100 + dateTime.Day;
        int OldDays = 0;

        OldDays = PlayerPrefs.GetInt("OldDate", 0);
        // A stored 0 means no date was saved yet, since a real date is never 0.
        if (OldDays == 0)
        {
            OldDays = today;
            PlayerPrefs.SetInt("OldDate", OldDays);
        }
        else
        {
            if (OldDays != today)
            {
                PlayerPrefs.SetInt("AddLifeStep", 0);
                PlayerPrefs.SetInt("OldDate", today);
            }
        }
        // Save writes the prefs to disk now rather than waiting for the application to quit.
        PlayerPrefs.Save();




        // Each enable resets the code field to its prompt text and clears the friend email.
        CodeEnter.text = "Fyll i kod...";
        emailFriend.text = string.Empty;
        StartCoroutine(AlphaActive());
    }

    private void ClickOk()
    {
       
        // The loading indicator is shown first, so each exit path below closes it: offline, failed
        // captcha, no connection at send time, or inside the server callback.
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);

        if (!ConnectivityPollManager.HasInternet)
        {
            screen.Hide();
            LoginManager.Instance.WrongConnectMessages.Show();
            NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);
            return;
        }


        // This first check only logs; the check below decides, so Check runs twice with the same
        // input.
        if (Check.Check(Captcha.value))
        {
            Debug.LogWarning("capcha ok");
        }
        else
        {
            Debug.LogWarning("capcha fail");
        }

        if (Check.Check(Captcha.value))
        {


            if (ConnectivityPollManager.HasInternet)
            {
                // Activate reports its result through the callback. Every error state hides the
                // popup, posts a notification and sets WrongCodeCap; only the network error posts
                // ShowInternetWrong instead of ShowEnterWrong.
                RegisterCodeMIX.Instance.Activate(CodeEnter.text, (state, answer) =>
                {
                    Debug.Log(state + CodeEnter.text);



                    switch (state)
                    {

                        case RegisterCodeMIX.ActivateStates.OtherError:
                            screen.Hide();
                            NotificationCenter.Post(NotificationType.ShowEnterWrong);
                            NGUIMenuScript.Instance.WrongCodeCap = true;
                            break;

                        case RegisterCodeMIX.ActivateStates.RequestOrNetworkError:
                            screen.Hide();
                            NotificationCenter.Post(NotificationType.ShowInternetWrong);
                            /* tried to reach server, could not. */
                            NGUIMenuScript.Instance.WrongCodeCap = true;
                            break;

                        case RegisterCodeMIX.ActivateStates.CouponAlreadyReedemed:
                            screen.Hide();
                            NotificationCenter.Post(NotificationType.ShowEnterWrong);
                            NGUIMenuScript.Instance.WrongCodeCap = true;
                            break;

                        case RegisterCodeMIX.ActivateStates.BadInput:
                            screen.Hide();
                            NotificationCenter.Post(NotificationType.ShowEnterWrong);
                            NGUIMenuScript.Instance.WrongCodeCap = true;
                            break;

                        // Done revives the player through OnDone, which also hides the popup.
                        case RegisterCodeMIX.ActivateStates.Done:
                            Debug.Log(RegisterCodeMIX.ActivateStates.Done);
                            OnDone();
                           
                            

                            break;
                    }
                    Debug.Log(state);
                    // Runs after every state, including any without a case, so the indicator is
                    // closed whatever the server answered.
                    NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);
                });
            }
            else
            {
                NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);
                screen.Hide();
            }
        }
        else
        {
            // A failed captcha leaves the popup open, so the user can try again.
            NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);
        }
    }

    /// <summary>
    /// Revives the player for both success paths and ends with the pause counter shown. The
    /// collider references it uses are set in Start, so it needs Start to have run.
    /// </summary>
    void OnDone()
    {


        UIEnergy.Instance.Restore();
        PlayerController.Instance.Alive();
        InGameScriptCS.Instance.InvokeResurrection();
        InGameScriptCS.Instance.EnergyAdd(InGameScriptCS.MaxEnergy);
        hPlayerSidesColliderScriptCS.InvokeResurrection();
        hPlayerFrontColliderScriptCS.InvokeResurrection();
        ControllerScriptCS.Instance.bControlsEnabled = true;
        InGameScriptCS.Instance.Resurected = false;

        screen.Hide();
        Text_PauseCounter.Show();
    }
}
