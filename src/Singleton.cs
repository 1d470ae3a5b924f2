/*
 * Gives each MonoBehaviour subclass T its own shared instance slot, found in the loaded scene on
 * first access and then cached.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	// singleton pattern ------------------------
	protected static T instance;
	public static T GetInstance {
		get {
			if (Singleton<T>.instance == null) {
				// FindObjectOfType yields null when no active object of T is loaded. The slot then
				// stays null and the search repeats on the next access.
				Singleton<T>.instance = (T) FindObjectOfType (typeof (T));
			}
			return Singleton<T>.instance;	// 싱글톤 패턴
		}
	}
	// --------------------------------------------
}
