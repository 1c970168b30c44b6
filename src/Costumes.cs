/*
 * Tracks the equipped costume, saves it to PlayerPrefs, and shows only the matching object from
 * Items. Start must run first, because Equip walks Instance.Items.
 */
using System;
using UnityEngine;

public class Costumes : MonoBehaviour
{
	public static Finances.Costumes CurrentCostume
	{
		get
		{
			return Costumes._curcostume;
		}
		set
		{
			// Negative values are ignored, and only a real change is saved; setting the same value
			// writes nothing.
			if ((int)value < 0)
			{
				return;
			}
			if (Costumes._curcostume != value)
			{
				Costumes._curcostume = value;
				PlayerPrefs.SetInt("CurrentCostume", (int)Costumes._curcostume);
				PlayerPrefs.Save();
			}
		}
	}

	private void Start()
	{
		Costumes.Instance = this;
		// Reads the saved value straight into the field so the setter does not write it back; the
		// default 0 is the first enum member, Knight.
		Costumes._curcostume = (Finances.Costumes)PlayerPrefs.GetInt("CurrentCostume", 0);
		Costumes.Equip(Costumes.CurrentCostume);
	}

	private void Update()
	{
	}

	public static void Equip(Finances.Costumes costume)
	{
		Costumes.CurrentCostume = costume;
		foreach (Costumes.CostumeObject costumeObject in Costumes.Instance.Items)
		{
			// For example, equipping Underpants activates only the items whose Costume is
			// Underpants and deactivates every other item.
			costumeObject.Object.SetActive(costumeObject.Costume == costume);
		}
	}

	public static Costumes Instance;

	public Costumes.CostumeObject[] Items;

	private static Finances.Costumes _curcostume;

	[Serializable]
	public class CostumeObject
	{
		public Finances.Costumes Costume;

		public GameObject Object;
	}
}
