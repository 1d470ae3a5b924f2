/*
 * Spawns one citizen at a time from the pool, after a warning sound and a UI alert. It keeps only
 * the most recent citizen, and KillCitizen returns that citizen to the pool if it is still active.
 */
using UnityEngine;

public class CitizenManager : Singleton<CitizenManager>
{
	public CitizenPool citizenPool;
	private Citizen currentCitizen;
	public void SpwanCitizen(en_citizen citizen)
	{
		Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.se_citizen_warning);
		Singleton<TopUIController>.GetInstance.WarningCitizen();

		// GetCitizen returns null when no pooled citizen has this type, and the next line would
		// then throw.
		currentCitizen = citizenPool.GetCitizen(citizen);
		currentCitizen.transform.parent = Singleton<StageController>.GetInstance.transform;
		currentCitizen.StartRun();
	}

	public void KillCitizen()
	{
		if (currentCitizen != null && currentCitizen.gameObject.activeInHierarchy) {
			currentCitizen.MoveToPool();
		}
	}
}
