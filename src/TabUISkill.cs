using UnityEngine;

/// <summary>
/// Unity event stubs with empty bodies.
/// </summary>
public class TabUISkill : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
