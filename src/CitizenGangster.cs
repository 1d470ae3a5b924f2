/*
 * Fetches the shared SoundManager and sets this citizen's gangster help, thanks and die sounds.
 */
using UnityEngine;

public class CitizenGangster : Citizen
{
	void Awake()
	{
		soundMng = Singleton<SoundManager>.GetInstance;
		helpSound = en_effectSound.citizen_gangsterHelp;
		thanksSound = en_effectSound.citizen_gangsterThanks;
		dieSound = en_effectSound.citizen_gangsterDie;
	}
}
