/// <summary>
/// Popup_3D and Popup_top are layer numbers (SetLayerRecursively); Floor is passed to Physics.Raycast
/// as a layer mask, so its value is the mask of layer 8.
/// </summary>
public enum en_layer
{
	Floor = 1 << 8,
	Popup_3D = 9,
	Popup_top = 10
}
