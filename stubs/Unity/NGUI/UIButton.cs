// Stand-in for NGUI's UIButton: holds the onClick delegates that UICamera.Click runs.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}
