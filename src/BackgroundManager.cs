using UnityEngine;

/// <summary>
/// Holds the stage background: loads the one of the day from its prefab
/// ("3DModelPrefab/Background/&lt;en_bgType&gt;"), dropping the previous one, and passes taps on
/// its scenery to it.
/// </summary>
public class BackgroundManager : Singleton<BackgroundManager>
{
	// 현재 배경 이름 (맵 이름 키: "Map" + currentBgName)
	public string currentBgName;

	private GameObject currentBG;

	public void LoadBG(en_bgType bgType)
	{
		currentBgName = bgType.ToString();

		// 사용하지 않는 백그라운드 삭제
		if (currentBG != null)
		{
			Destroy(currentBG);
		}
		currentBG = Instantiate(Resources.Load("3DModelPrefab/Background/" + currentBgName) as GameObject);
		currentBG.transform.parent = transform;
		currentBG.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// A tap on an object tagged "stageObject" (Finger).
	/// </summary>
	public void TouchObject(GameObject obj)
	{
		currentBG.GetComponent<IObjectClicker>().ObjectClick(obj);
	}
}
