/*
 * Interface for components that ObjectClick notifies with the clicked GameObject.
 */
using UnityEngine;

public interface IObjectClicker
{
	void ObjectClick(GameObject obj);
}
