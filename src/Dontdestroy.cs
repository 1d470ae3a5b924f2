/*
 * Keeps one persistent object across scene loads. The first instance to wake claims the shared
 * singleton slot, and later copies destroy their own GameObject.
 */
using UnityEngine;

public class Dontdestroy : Singleton<Dontdestroy> {

	void Awake()
	{
		// singleton pattern ------------------------
		if (Singleton<Dontdestroy>.instance == null) {
			Singleton<Dontdestroy>.instance = this;
		} else {
			if (Singleton<Dontdestroy>.instance != this) {
				Destroy (gameObject);
			}
		}
		DontDestroyOnLoad (gameObject);
		// --------------------------------------------
	}
}
