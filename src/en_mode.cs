/// <summary>The normal stage is read under three names; NormalMode and TraningMode are also tag names.</summary>
public enum en_mode
{
	NormalMode,
	Normal = NormalMode,
	NORMAL = NormalMode,
	TraningMode
}
