// Stand-in for Unity's engine (UnityEngine): WaitForFixedUpdate, a coroutine wait until after the next
// physics step (its OnTriggerEnter calls). Physics runs at the start of every frame here, so it
// resumes in the next frame, as null does.
namespace UnityEngine
{
public sealed class WaitForFixedUpdate
{
}
}
