using UnityEngine;

public class MultipeerAdvertiser : MonoBehaviour {

	public string displayName = "Advertiser";

	public string serviceType = "u3dxt-peer";

	// Use this for initialization
	void Start () {

		//Change displayName to device name
		if( displayName == "Advertiser" )
		{
			// Only the untouched default is replaced, so a name set in the Inspector stays as
			// given.
			displayName = SystemInfo.deviceName;
		}

		// Starting advertiser
		U3DXT.iOS.Multipeer.MultipeerXT.StartAdvertiserAssistant(displayName, serviceType);
	}

}
