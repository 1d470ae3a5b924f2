/// <summary>The normal stage is 0 (TutorialUI reads it as 0) and is read under three names; NormalMode and TraningMode are also tag names.</summary>
public enum en_mode
{
	NormalMode,
	Normal = NormalMode,
	NORMAL = NormalMode,
	TraningMode
}
