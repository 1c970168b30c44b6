/*
 * Starts a chosen level. It checks connectivity, writes the level number into the player's game
 * script, applies this button's sky and linear fog settings, launches the run and switches the UI
 * to RaceStart.
 */
using UnityEngine;

public class ChangeLevelButtonHandler : MonoBehaviour
{
	private InGameScriptCS hInGameScriptCS;
	private NGUIMenuScript hNGUIMenuScript;
	
	public GameObject Plane;
	public int curLevel;
	public Material SkyLevel;
	public Color ColorFog;
	public float StartFog;
	public float EndFog;

	private void Start()
	{
		hInGameScriptCS = (InGameScriptCS)GameObject.Find("Player").GetComponent(typeof(InGameScriptCS));
		hNGUIMenuScript = (NGUIMenuScript)GameObject.Find("UI Root (2D)").GetComponent(typeof(NGUIMenuScript));
	}

	
	private void OnClick()
	{
		// Plane is hidden at once and shown again only for level 1, so it stays hidden if the
		// connection check below returns early.
		Plane.SetActive (false);
		
				if (!ConnectivityPollManager.HasInternet) {
						LoginManager.Instance.WrongConnectMessages.Show ();
						LoginManager.Instance.WrongMessages.Show ();
						return;
				}
				hInGameScriptCS.Level = curLevel;
		TooltipLastterController.Instance.InitLevelWord();
				hInGameScriptCS.gameObject.GetComponent<PatchesRandomizerCS>().GetCurLevelState (curLevel);
				RenderSettings.fogColor = ColorFog;
		RenderSettings.skybox = SkyLevel;
				
		RenderSettings.fogMode = FogMode.Linear;
		RenderSettings.fogStartDistance = StartFog;
		RenderSettings.fogEndDistance = EndFog;

				
				// Both branches do the same thing: they clear the popup state and launch the game.
				if (!InstructionButtonHandler.FirstPlay) {
						NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.None;
			hInGameScriptCS.launchGame ();
				} else {
						NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.None;
			hInGameScriptCS.launchGame ();
				}
		
		NGUIMenuScript.Instance.ShowMenu (NGUIMenuScript.NGUIMenus.RaceStart);
		if(curLevel == 1) {
			Plane.SetActive (true);
		}
		// While UISendGreetings is visible, the panel three levels up is left active; otherwise it
		// is hidden.
		if (UISendGreetings.Visible)
						return;
				NGUITools.SetActive (this.transform.parent.parent.parent.gameObject, false);
	}
}
