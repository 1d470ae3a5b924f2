/// <summary>The names are the gunner's animation clip names.</summary>
public enum en_gunnerStatus
{
	idle,
	attack,
	reloadLoop,
	reload,
	groggy
}
