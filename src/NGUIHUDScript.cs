/*
 * Each frame shows the run's distance and gift count in two labels, reading both from components
 * on the "Player" object that Start looks up once.
 */
using UnityEngine;

/// <summary>
/// The in-run HUD: shows the metres run and the gifts met.
/// </summary>
public class NGUIHUDScript : MonoBehaviour
{
	public static NGUIHUDScript Instance;

	public PowerupsMainControllerCS hPowerupsMainControllerCS;

	public UILabel Distance;

	public UILabel Gifts;

	private ControllerScriptCS hControllerScriptCS;

	private void Awake()
	{
		NGUIHUDScript.Instance = this;
	}

	private void Start()
	{
		this.hControllerScriptCS = (ControllerScriptCS)GameObject.Find("Player").GetComponent(typeof(ControllerScriptCS));
		this.hPowerupsMainControllerCS = (PowerupsMainControllerCS)GameObject.Find("Player").GetComponent(typeof(PowerupsMainControllerCS));
	}

	private void Update()
	{
		// The int cast drops the fraction, so 12.9 metres shows as "12m".
		this.Distance.text = (int)this.hControllerScriptCS.getCurrentMileage() + "m";
		this.Gifts.text = this.hPowerupsMainControllerCS.getCurrencyUnits().ToString();
	}
}
