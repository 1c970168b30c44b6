using UnityEngine;

/// <summary>
/// Shows the player's energy, in whole units out of 100, in Label.
/// </summary>
public class UIEnergy : MonoBehaviour
{
	public static UIEnergy Instance;

	public UILabel Label;

	private void Awake()
	{
		UIEnergy.Instance = this;
	}

	private void Update()
	{
		this.Label.text = Mathf.RoundToInt(InGameScriptCS.Instance.Energy).ToString();
	}

	/// <summary>
	/// Fills the energy up again, as a revival does.
	/// </summary>
	public void Restore()
	{
		InGameScriptCS.Instance.EnergyAdd(InGameScriptCS.MaxEnergy);
	}
}
