/*
 * Shows a panel where the player types a greeting and sends it through the device's mail client as
 * a mailto link. Start wires three buttons and hides the panel; the open button toggles it, while
 * cancel and mail close it, with the static Visible flag tracking its state.
 */
using UnityEngine;

public class UISendGreetings : MonoBehaviour
{
    public UIButton mail;
    public UIButton cancel;
    public UIButton open;
    public UIInput input;
    public UILabel label;

    public static bool Visible { get; private set; }

    void Start ()
    {
        mail.onClick.Add(new EventDelegate(OnMail));
        cancel.onClick.Add(new EventDelegate(OnCancel));
        open.onClick.Add(new EventDelegate(OnOpen));
        // Closes the panel at startup so it begins hidden with Visible false.
        OnCancel();
    }
    
    void Update ()
    {
        // While shown, the input scale and label line limit are reapplied every frame.
        if (Visible)
        {
            input.transform.localScale = new Vector3(0.25f, 0.25f, 1);
            label.maxLineCount = 10;

        }
    }

    void OnMail()
    {
        // EscapeURL encodes spaces as '+', which mail clients keep literally in mailto links, so
        // they become %20.
        string encodedSubject = WWW.EscapeURL("Jólakveðja fyrir pakkaleikinn").Replace("+", "%20");
        string handlerEmailAddress = "greetings@shop.example";
        string encodedBody = WWW.EscapeURL(input.value).Replace("+", "%20");
        string mailTo = "mailto:" + handlerEmailAddress + "?subject=" + encodedSubject + "&body=" + encodedBody;

        Debug.Log(mailTo);

        Application.OpenURL(mailTo);
        gameObject.SetActive(false);
        Visible = false;
    }

    void OnCancel()
    {
        gameObject.SetActive(false);
        Visible = false;
    }

    void OnOpen()
    {
        if (Visible)
        {
            OnCancel();
        }
        else
        {
            gameObject.SetActive(true);
            Visible = true;
        }
    }
}
