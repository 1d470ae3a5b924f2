/*
 * Shows or hides every GameObject in dragUIArr together, using one flag for all.
 */
using UnityEngine;

public class DragItemGroup : MonoBehaviour
{
	public GameObject[] dragUIArr;

	public void SetVisibleItemUI(bool visible)
	{
		for(int i=0;i<dragUIArr.Length;i++)
		{
			dragUIArr[i].SetActive(visible);
		}
	}
}
