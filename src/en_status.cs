/// <summary>A skill's state. ready is the name ItemDrag gives the idle state that wait sets.</summary>
public enum en_status
{
	wait,
	ready = wait,
	run,
	cool
}
