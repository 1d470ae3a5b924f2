// Stand-in for Unity's engine (UnityEngine): Ping. Sends nothing: it is done at once with a fixed time.
namespace UnityEngine
{
public sealed class Ping
{
	public Ping(string address) { }

	public bool isDone { get { return true; } }
	public int time { get { return 10; } }
}
}
