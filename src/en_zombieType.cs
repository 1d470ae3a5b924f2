/// <summary>
/// The names are Resources folders and class names. 0-4 are the day types, 5-8 the special ones,
/// and the value indexes StageInfo's tables, WalkAnimTime, BubbleKey and ZombiePool's children.
/// </summary>
public enum en_zombieType
{
	BoyZombie,
	GirlZombie,
	DogZombie,
	DoctorZombie,
	CrazyZombie,
	HungryZombie,
	BoxerZombie,
	GiantZombie,
	HunchbackZombie,
	GoldZombie
}
