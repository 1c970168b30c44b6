/*
 * Offers another try at redeeming a cap code after the server could not be reached. The screen
 * stays hidden until a ShowInternetWrong notification arrives. ClickOk then checks the code and
 * captcha locally and sends the code to RegisterCodeMIX. A Done reply restores the player through
 * OnDone, which uses the collider scripts found in Start. Other replies either clear the inputs
 * for another attempt or post ShowInternetWrong again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shown after a network failure so the player can retry the cap code with a captcha.
/// </summary>
public class NotificationCodeEnterNoConnect : MonoBehaviour
{


    ScreenBase screen;
    UILabel label;

    public UIInput Captcha;
    public UIInput CodeEnter;

    public UIButton Ok;
    public UIButton Close;

    private PlayerFrontColliderScriptCS hPlayerFrontColliderScriptCS;
    private PlayerSidesColliderScriptCS hPlayerSidesColliderScriptCS;

    bool DoneCaptcha;
    bool DoneCode;

    public CapchaCheck Check;

    void Awake()
    {
        screen = GetComponent<ScreenBase>();

        screen.Hide();

        // Posted by the code entry screens when the server cannot be reached.
        NotificationCenter.AddListener(OnShowInternetWrong, NotificationType.ShowInternetWrong);
    }

    public void EnterDoneCaptcha()
    {
        // Puts the panel back at y 0 once captcha entry is finished.
        transform.position = new Vector3(transform.position.x, 0f, transform.position.z);

    }

    public void EnterCaptcha()
    {
        // Lifts the panel to y 77 while the captcha is being typed.
        transform.position = new Vector3(transform.position.x, 77f, transform.position.z);

    }

    private void OnDestroy()
    {
        NotificationCenter.RemoveListener(OnShowInternetWrong, NotificationType.ShowInternetWrong);
    }

    public void OnShowInternetWrong(Notification note)
    {
        screen.Show();
    }

    void OnEnable()
    {
        // Both inputs are reset each time the screen is enabled, so a new attempt starts empty.
        CodeEnter.text = "Fyll i kod...";
        Captcha.text = string.Empty;
        StartCoroutine(AlphaActive());
    }

    void Start()
    {

        // Only Ok is wired here.
        Ok.onClick.Add(new EventDelegate(ClickOk));
        // These lookups must succeed before a Done reply arrives, since OnDone calls both scripts.
        hPlayerSidesColliderScriptCS = (PlayerSidesColliderScriptCS)GameObject.Find("PlayerSidesCollider").GetComponent(typeof(PlayerSidesColliderScriptCS));
        hPlayerFrontColliderScriptCS = (PlayerFrontColliderScriptCS)GameObject.Find("PlayerFrontCollider").GetComponent(typeof(PlayerFrontColliderScriptCS));
        StartCoroutine(AlphaActive());
    }

    IEnumerator AlphaActive()
    {
        // Runs from both OnEnable and Start, so on first activation alpha may be set twice to the
        // same value.
        yield return new WaitForSeconds(0.5f);
        GetComponent<UIPanel>().alpha = 1f;
        // The captcha panel is faded in together with this one.
        Check.GetComponent<UIPanel>().alpha = 1f;
    }


    void ClickOk()
    {
        // With no connection the screen is hidden at once and the connection message is shown
        // instead.
        if (!ConnectivityPollManager.HasInternet)
        {
            screen.Hide();
            LoginManager.Instance.WrongConnectMessages.Show();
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


        // The code is upper-cased before its local check, but the raw text is sent to the server.
        if (CodeColaCaptchaManager.Instance.CheckingCode(CodeEnter.text.ToUpper())
            && CodeColaCaptchaManager.Instance.CheckingCaptcha(Captcha.text)
            && Check.Check(Captcha.value))
        {


            // Connectivity is read again here; if it has dropped since the first check, the screen
            // just hides.
            if (ConnectivityPollManager.HasInternet)
            {
                RegisterCodeMIX.Instance.Activate(CodeEnter.text, (state, answer) =>
                {



                    switch (state)
                    {

                        case RegisterCodeMIX.ActivateStates.OtherError:
                            // On a rejected code the inputs are reset and the screen stays open
                            // for another try.
                            CodeEnter.text = "Fyll i kod...";
                            Captcha.text = string.Empty;
                            break;

                        // This posts the same notification this object listens for in Awake.
                        case RegisterCodeMIX.ActivateStates.RequestOrNetworkError:
                            screen.Hide();
                            NotificationCenter.Post(NotificationType.ShowInternetWrong);
                            /* tried to reach server, could not. */
                            break;

                        case RegisterCodeMIX.ActivateStates.CouponAlreadyReedemed:
                            CodeEnter.text = "Fyll i kod...";
                            Captcha.text = string.Empty;
                            break;

                        case RegisterCodeMIX.ActivateStates.BadInput:
                            CodeEnter.text = "Fyll i kod...";
                            Captcha.text = string.Empty;
                            break;

                        case RegisterCodeMIX.ActivateStates.Done:
                            Debug.Log(RegisterCodeMIX.ActivateStates.Done);
                            OnDone();
                            break;
                    }
                });
            }
            else
            {
                screen.Hide();
            }
        }
    }

    /// <summary>
    /// Restores the player after a successful redemption and then hides the screen.
    /// </summary>
    void OnDone()
    {
        // Unlike NotificationCodeEnter, this success path also records the cap with
        // LifeManager.BottleCap.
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
