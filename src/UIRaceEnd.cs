/*
 * Race-end popup that shows total distance, packets and score, and lets the player either continue
 * the run or end it. Each time it is enabled it finds the player's controllers and adds the stored
 * totals to the current run's mileage and currency. Continue restores energy, closes the popup,
 * revives the player and both colliders, then starts the resume counter. End closes the popup,
 * sets up the death menu, disables both colliders and reports the obstacle collision.
 */
using UnityEngine;

public class UIRaceEnd : MonoBehaviour {
	[SerializeField]
	private UIButton[] Ok;
	[SerializeField]
	private UIButton Cancel;

	public UILabel           Distance;
	public UILabel           Packet;
	public UILabel           Score;
	
	private PlayerSidesColliderScriptCS    hPlayerSidesColliderScriptCS;
	private PlayerFrontColliderScriptCS    hPlayerFrontColliderScriptCS;
	public  ControllerScriptCS             hControllerScriptCS;
	public  PowerupsMainControllerCS       hPowerupsMainControllerCS;
	
	private void Start () {	
		hControllerScriptCS         = (ControllerScriptCS)GameObject.Find("Player").GetComponent(typeof(ControllerScriptCS));
		hPowerupsMainControllerCS   = (PowerupsMainControllerCS)GameObject.Find("Player").GetComponent(typeof(PowerupsMainControllerCS));

		// Every Ok button in the array triggers the same continue handler.
		for (int i = 0; i < Ok.Length; ++i) {
            Ok[i].onClick.Add(new EventDelegate(OnOk));
        }
		Cancel.onClick.Add(new EventDelegate(OnCancel));
		
		hPlayerSidesColliderScriptCS = (PlayerSidesColliderScriptCS)GameObject.Find("PlayerSidesCollider").GetComponent(typeof(PlayerSidesColliderScriptCS));
		hPlayerFrontColliderScriptCS = (PlayerFrontColliderScriptCS)GameObject.Find("PlayerFrontCollider").GetComponent(typeof(PlayerFrontColliderScriptCS));
	}

	/// <summary>
	/// Unity calls OnEnable before Start on first activation, so the player components are fetched
	/// here as well, or the first display would use unset references.
	/// </summary>
	void OnEnable() {
		hControllerScriptCS         = (ControllerScriptCS)GameObject.Find("Player").GetComponent(typeof(ControllerScriptCS));
		hPowerupsMainControllerCS   = (PowerupsMainControllerCS)GameObject.Find("Player").GetComponent(typeof(PowerupsMainControllerCS));

		int distance =  PlayerControllerLevels.Instance.AllDistance + (int)hControllerScriptCS.getCurrentMileage();
		int packet   =  PlayerControllerLevels.Instance.AllGifts    + hPowerupsMainControllerCS.getCurrencyUnits();

		Distance.text = distance + "m";
		Packet.text   = packet.ToString();

		// A packet counts three times as much as a metre: distance 120, packet 10 and 5 word
		// points give 120 + 30 + 5 = 155.
		Score.text    = (distance + packet * 3 + TooltipLastterController.Instance.PontWords).ToString();
	}

	private void OnOk () {
        UIEnergy.Instance.Restore();
        NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.RaceEnd);
		PlayerController.Instance.Alive();
		InGameScriptCS.Instance.InvokeResurrection();
		hPlayerSidesColliderScriptCS.InvokeResurrection ();
		hPlayerFrontColliderScriptCS.InvokeResurrection ();
		NGUIMenuScript.Instance.startResumeGameCounter(true);
        Text_PauseCounter.Show();
	}
	
	private void OnCancel() {
		NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.RaceEnd);
		InGameScriptCS.Instance.setupDeathMenu();
		                                                            
		hPlayerSidesColliderScriptCS.deactivateCollider();
		hPlayerFrontColliderScriptCS.deactivateCollider();
		InGameScriptCS.Instance.collidedWithObstacle();
	}

	private void Update () {
	}
}	
