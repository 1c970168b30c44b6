// Stand-in for NGUI 2's UIDragPanelContents: lets a drag on a widget scroll its panel; dragging is not simulated, so it is empty.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
}
