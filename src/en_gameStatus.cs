/// <summary>
/// Whether the current round is still being played or is over.
/// </summary>
public enum en_gameStatus
{
	playing,
	gameover
}
