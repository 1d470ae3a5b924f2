using UnityEngine;

/// <summary>
/// Both callbacks are empty, so attaching this component changes no behaviour.
/// </summary>
public class FacebookGameObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
