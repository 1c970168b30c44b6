/*
 * Race-start popup. OnShow either shows an ad and runs a three-second countdown before starting,
 * or starts at once when no ad is available. Starting launches the game, or opens the instructions
 * menu on a first play, and in both cases closes this popup.
 */
using UnityEngine;
using System.Collections;

public class UIRaceStart : MonoBehaviour {
	[SerializeField]
	private UIButton     Ok;
	[SerializeField]
	private UIButton     Cancel;

    [SerializeField]
    private UILabel      Counter;

	public GameObject[] CountDown;

	internal void Start () {
        Ok.onClick.Add(new EventDelegate(OnOk));
        Cancel.onClick.Add(new EventDelegate(OnCancel));
	}  
	
	private void OnOk () {
        if (!InstructionsHomeButtonHandler.FirstPlay)
        {

            InGameScriptCS.Instance.launchGame();
        }
        else {
            NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.InstructionsMenu);
        }
        NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.RaceStart);
     	}
	
	private void OnCancel () {
	}

	private string _bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";

	public void OnShow () {

		if(AdwareRequest.HasAdware) {
			AdwareRequest.Show ();
			StartCoroutine(EnableOK());
			// The Ok button stays hidden during the ad countdown.
			Ok.gameObject.SetActive(false);
		}else {
			OnOk();
		}
	}

	IEnumerator EnableOK() {
		int cntr = 3;

		while(cntr > 0)
		{
			cntr--;

			if(cntr < 0) {
				break;
			}
			
			// Shows only the image at index cntr: 2, then 1, then 0, one second each. CountDown
			// needs at least three entries.
			for(int i = 0; i < 3; ++i) {
				CountDown[i].SetActive(i == cntr);
			}
			yield return new WaitForSeconds(1.0f);
		}


		for(int i = 0; i < 3; ++i) {
			CountDown[i].SetActive(false);
		}
		OnOk();
	}
}
