using UnityEngine;

public class CitizenoldMan : Citizen
{
	void Awake()
	{
		// Sounds are assigned in Awake, ahead of any StartRun.
		soundMng = Singleton<SoundManager>.GetInstance;
		helpSound = en_effectSound.citizen_oldmanHelp;
		thanksSound = en_effectSound.citizen_oldmanThanks;
		dieSound = en_effectSound.citizen_oldmanDie;
	}
}
