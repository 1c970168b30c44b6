/*
 * Gives the player another attempt after a cap code was rejected. The screen waits hidden for
 * ShowEnterWrong, then becomes the current code-entry screen. On Ok it runs the same local code
 * and captcha checks as the no-connection screen before calling RegisterCodeMIX. The loading
 * indicator that ClickOk shows at its start is closed on each exit path, and for server replies
 * that happens after the switch. Rejections write a message into the MessageCodeCap label and
 * clear the inputs, while Done restores the player.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Retry screen opened after a rejected cap code; shows a message popup for each failure reason.
/// </summary>
public class NotificationCodeEnterWrong : MonoBehaviour
{


    ScreenBase screen;

    UILabel label;
    public CapchaCheck Check;

    public ScreenBase ScreenMessageBase;
    /// <summary>
    /// Label of the MessageCodeCap on ScreenMessageBase. It is cached in Awake and written by each
    /// rejection case.
    /// </summary>
    UILabel messageCodeCap;
    public UIInput Captcha;
    public UIInput CodeEnter;

    public UIButton Ok;
    public UIButton Close;

    private PlayerFrontColliderScriptCS hPlayerFrontColliderScriptCS;
    private PlayerSidesColliderScriptCS hPlayerSidesColliderScriptCS;

    bool DoneCaptcha;
    bool DoneCode;

    public CheckBoxConditionsHandler CheckBoxConditionsHandler;
    void Awake()
    {
        // ScreenMessageBase must be assigned and hold a MessageCodeCap, or Awake throws before the
        // listener is registered.
        messageCodeCap = ScreenMessageBase.GetComponent<MessageCodeCap>().LabelMessage;
        screen = GetComponent<ScreenBase>();

        screen.Hide();
        NotificationCenter.AddListener(OnShowEnterWrong, NotificationType.ShowEnterWrong);
    }


    private void OnDestroy()
    {
        NotificationCenter.RemoveListener(OnShowEnterWrong, NotificationType.ShowEnterWrong);
    }

    public void OnShowEnterWrong(Notification note)
    {
        // Becomes the current code-entry screen, as NotificationCodeEnter does.
        LoginManager.Instance.CurScreenCodeEnter = screen;
        screen.Show();
    }

    void OnEnable()
    {
        // Inputs are cleared whenever the screen is enabled, so a retry never shows the rejected
        // code.
        CodeEnter.text = "Fyll i kod...";
        Captcha.text = string.Empty;
        StartCoroutine(AlphaActive());
    }

    void Start()
    {

        // Only Ok is wired here; the collider lookups below must succeed before OnDone can run.
        Ok.onClick.Add(new EventDelegate(ClickOk));
        hPlayerSidesColliderScriptCS = (PlayerSidesColliderScriptCS)GameObject.Find("PlayerSidesCollider").GetComponent(typeof(PlayerSidesColliderScriptCS));
        hPlayerFrontColliderScriptCS = (PlayerFrontColliderScriptCS)GameObject.Find("PlayerFrontCollider").GetComponent(typeof(PlayerFrontColliderScriptCS));
        StartCoroutine(AlphaActive());
    }

    IEnumerator AlphaActive()
    {
        yield return new WaitForSeconds(0.5f);
        // Fades the panel in half a second after it is enabled or started.
        GetComponent<UIPanel>().alpha = 1f;
    }


    void ClickOk()
    {
        // Shown first, so every branch below must close it again.
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);

        if (!ConnectivityPollManager.HasInternet)
        {
            screen.Hide();
            LoginManager.Instance.WrongConnectMessages.Show();
            NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);
            return;
        }

        if (Check.Check(Captcha.value))
        {
            Debug.LogWarning("capcha ok");
        }
        else
        {
            Debug.LogWarning("capcha fail");
        }



        // All three checks must pass, and they short-circuit left to right. If the local code
        // check fails, neither captcha check runs, and only the indicator is closed.
        if (CodeColaCaptchaManager.Instance.CheckingCode(CodeEnter.text.ToUpper())
            && CodeColaCaptchaManager.Instance.CheckingCaptcha(Captcha.text)
            && Check.Check(Captcha.value))
        {


            // Connectivity may drop between the first check and here; then the screen hides and
            // the indicator closes.
            if (ConnectivityPollManager.HasInternet)
            {
                RegisterCodeMIX.Instance.Activate(CodeEnter.text, (state, answer) =>
                {



                    switch (state)
                    {

                        case RegisterCodeMIX.ActivateStates.OtherError:
                            // Errors keep this screen open and show the reason in the message
                            // popup; only a network error hands over to the no-connection screen.
                            messageCodeCap.text = "Okänt fel";
                            ScreenMessageBase.Show();
                            CodeEnter.text = "Fyll i kod...";
                            Captcha.text = string.Empty;
                            break;

                        case RegisterCodeMIX.ActivateStates.RequestOrNetworkError:
                            // The notification is posted before this screen hides.
                            // NotificationCodeEnterNoConnect listens for ShowInternetWrong and
                            // shows itself.
                            NotificationCenter.Post(NotificationType.ShowInternetWrong);
                            /* tried to reach server, could not. */
                            screen.Hide();
                            break;

                        case RegisterCodeMIX.ActivateStates.CouponAlreadyReedemed:
                            // CouponAlreadyReedemed and BadInput show the same message, so the
                            // player cannot tell the two apart.
                            messageCodeCap.text = "Ogiltig kod";
                            ScreenMessageBase.Show();
                            CodeEnter.text = "Fyll i kod...";
                            Captcha.text = string.Empty;
                            break;

                        case RegisterCodeMIX.ActivateStates.BadInput:
                            messageCodeCap.text = "Ogiltig kod";
                            ScreenMessageBase.Show();
                            CodeEnter.text = "Fyll i kod...";
                            Captcha.text = string.Empty;
                            break;

                        case RegisterCodeMIX.ActivateStates.Done:
                            Debug.Log(RegisterCodeMIX.ActivateStates.Done);
                            OnDone();
                            break;
                    }
                    Debug.Log(state);
                    // Runs after every state, including any that the switch does not list, so the
                    // indicator never stays open once a reply arrives.
                    NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);
                });
            }
            else
            {
                screen.Hide();
                NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);
            }
        }
        else
        {
            NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.LoadingIndicator);
        }
    }

    /// <summary>
    /// Restores energy, life and both collider scripts, re-enables controls, and hides the screen.
    /// </summary>
    void OnDone()
    {


        // Records the redeemed cap before restoring the player.
        LifeManager.BottleCap();

        UIEnergy.Instance.Restore();
        PlayerController.Instance.Alive();
        InGameScriptCS.Instance.InvokeResurrection();
        InGameScriptCS.Instance.EnergyAdd(InGameScriptCS.MaxEnergy);

        hPlayerSidesColliderScriptCS.InvokeResurrection();
        hPlayerFrontColliderScriptCS.InvokeResurrection();
        ControllerScriptCS.Instance.bControlsEnabled = true;
        InGameScriptCS.Instance.Resurected = false;

        screen.Hide();
    }
}
