using UnityEngine;

public class CitizenSexyGirl : Citizen
{
	void Awake()
	{
		// Sounds are assigned in Awake, ahead of any StartRun.
		soundMng = Singleton<SoundManager>.GetInstance;
		helpSound = en_effectSound.citizen_sexygirlHelp;
		thanksSound = en_effectSound.citizen_sexygirlThanks;
		dieSound = en_effectSound.citizen_sexygirlDie;
	}
}
