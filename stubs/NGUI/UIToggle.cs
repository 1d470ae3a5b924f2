// Stand-in for NGUI's UIToggle: a check box's on/off value, flipped by a click.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value;

	protected void OnClick() { value = !value; }
}
