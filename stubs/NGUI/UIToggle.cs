// Stand-in for NGUI's UIToggle: a check box's on/off value.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value;
}
