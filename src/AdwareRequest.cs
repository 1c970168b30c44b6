/*
 * HasAdware is a static flag that OnDone sets to true and Show clears back to false; neither call
 * does anything else.
 */
using UnityEngine;

public class AdwareRequest : MonoBehaviour
{
	public static bool HasAdware { get; private set; }

	internal void Start()
	{
	}

	private void OnFail()
	{
	}

	private void OnDone()
	{
		AdwareRequest.HasAdware = true;
	}

	public static void Show()
	{
		if (AdwareRequest.HasAdware)
		{
			AdwareRequest.HasAdware = false;
		}
	}

	private const string BannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
}
