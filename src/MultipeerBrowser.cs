using UnityEngine;

public class MultipeerBrowser : MonoBehaviour {

	public string displayName = "Browser";

	public string serviceType = "u3dxt-peer";

	// Use this for initialization
	void Start () {

		//Change displayName to device name
		if( displayName == "Browser" )
		{
			// Only the default "Browser" becomes the device name; a custom name is kept.
			displayName = SystemInfo.deviceName;
		}

		// Show browser
		U3DXT.iOS.Multipeer.MultipeerXT.ShowBrowser(displayName, serviceType);
	}

}
