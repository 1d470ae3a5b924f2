/*
 * Fetches the shared SoundManager and assigns the same cute-girl help, thanks and die sounds that
 * CitizenCuteGirl uses.
 */
using UnityEngine;

public class CitizenGirl : Citizen
{
	void Awake()
	{
		soundMng = Singleton<SoundManager>.GetInstance;
		helpSound = en_effectSound.citizen_cutegirlHelp;
		thanksSound = en_effectSound.citizen_cutegirlThanks;
		dieSound = en_effectSound.citizen_cutegirlDie;
	}
}
