/// <summary>
/// Citizen kinds and citizen states, each with explicit zero-based int values.
/// </summary>
public enum en_citizen 
{
      sexyGril	= 0
    , oldMan	= 1
    , girl		= 2
    , gangster	= 3
    , cuteGirl	= 4
}

public enum en_citizenState
{
	  walk = 0
	, underAttack = 1
	, die = 2
	, eventMotion = 3
}
