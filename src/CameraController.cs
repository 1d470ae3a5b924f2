using UnityEngine;

/// <summary>
/// Shakes the camera this component sits on (explosions, boss steps, hits).
/// </summary>
public class CameraController : Singleton<CameraController>
{
	public void ShakeCamera(Vector3 amount, float time)
	{
		iTween.ShakePosition(gameObject, iTween.Hash("amount", amount, "time", time));
	}
}
