/*
 * Runs a countdown while an ad banner is shown, then closes the banner and starts the race.
 * OnEnable slides the panel in and resets Timer to StartTimer. Update subtracts frame time and
 * shows the whole seconds left. At zero it enables the smoke camera and starts the coroutine that
 * closes the banner, launches the game and shows the race-start menu.
 */
using System.Collections;
using UnityEngine;

public class TimerAd : MonoBehaviour
{
    public UILabel timer;
    public UILabel text;
    public UILabel textFact;

    private NGUIMenuScript hNGUIMenuScript;
    private UIElementTransition elementTransition;
    private SoundManagerCS hSoundManagerCS;
    private InGameScriptCS hInGameScriptCS;

    public int StartTimer = 8;
    public float Timer = 8;
    
    void Start()
    {
        // Finds the menu, sound and player components by scene object name, so those objects must
        // exist when Start runs.
        hNGUIMenuScript = (NGUIMenuScript)GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
        hSoundManagerCS = (SoundManagerCS)GameObject.Find("SoundManager").GetComponent(typeof(SoundManagerCS));
        hInGameScriptCS = (InGameScriptCS)GameObject.Find("Player").GetComponent(typeof(InGameScriptCS));
        elementTransition = GetComponent<UIElementTransition>();
        timer.text = string.Empty;
    }

    private void OnEnable()
    {
        if (elementTransition == null)
            elementTransition = GetComponent<UIElementTransition>();

        elementTransition.Show();

        // Every enable restarts the countdown from StartTimer.
        Timer = StartTimer;
    }

    void Update()
    {
        Timer -= Time.deltaTime;

        if (Timer <= 0)
        {
            Timer = 0;
            StartCoroutine(SetActiveElement());
            if (AdManager.Instance.SmokeCam != null)
            {
                AdManager.Instance.SmokeCam.enabled = true;
            }
        }

        // The cast truncates, so 7.9 seconds left shows as 7.
        timer.text = ((int)Timer).ToString();
    }

    IEnumerator SetActiveElement()
    {
        // The zero-second wait moves the rest to a later frame.
        yield return new WaitForSeconds(0.0f);
        hNGUIMenuScript.CloseMenu(NGUIMenuScript.NGUIMenus.Banner);


        if (InstructionButtonHandler.FirstPlay == false)
        {
            NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.None;
            hInGameScriptCS.launchGame();
        }
        else
        {
            NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.None;
            hInGameScriptCS.launchGame();

            
        }
        NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.RaceStart);
    }
}
