/*
 * Fetches the shared SoundManager and sets this citizen's cute-girl help, thanks and die sounds.
 */
using UnityEngine;

public class CitizenCuteGirl : Citizen
{
	void Awake()
	{
		soundMng = Singleton<SoundManager>.GetInstance;
		helpSound = en_effectSound.citizen_cutegirlHelp;
		thanksSound = en_effectSound.citizen_cutegirlThanks;
		dieSound = en_effectSound.citizen_cutegirlDie;
	}
}
