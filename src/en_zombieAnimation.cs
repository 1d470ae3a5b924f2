/// <summary>The names are the zombie's animation clip names.</summary>
public enum en_zombieAnimation
{
	walk,
	attack,
	underAttack,
	die
}
