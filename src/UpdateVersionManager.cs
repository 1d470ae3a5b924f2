/*
 * When online, shows an update dialog if the server version is newer, or a server-check dialog if
 * it is 0; otherwise the coroutine ends at once.
 */
using System.Collections;
using UnityEngine;

public class UpdateVersionManager : Singleton<UpdateVersionManager>
{	
	public IEnumerator VersionCheck()
	{
		if(NetworkManager.GetInstance.internetConnection)
		{
			if(PlayFabZombieServer.GetInstance.GetServerVersion() > ConfigGame.clientVersion) {
				DialogManager.GetInstance.EnableUpdate();
			
				// Looping without end keeps any caller yielding on VersionCheck from going past
				// the dialog.
				while(true)
					yield return new WaitForSeconds(10.0f);
			
			}	else if(PlayFabZombieServer.GetInstance.GetServerVersion() == 0) {
				DialogManager.GetInstance.EnableServerCheck();
			
				while(true)
					yield return new WaitForSeconds(10.0f);
			}
		}
	}
	
	public void OnClickUpdate() {
		Application.OpenURL("market://details?id=com.examplestudio.games.zombie");
	}
	
	public void OnClickServerCheck() {
		Application.LoadLevel("Intro");
	}
}
