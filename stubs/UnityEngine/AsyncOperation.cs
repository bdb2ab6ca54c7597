// Stand-in for the engine's AsyncOperation (UnityEngine), written for this project.
namespace UnityEngine
{
	// A scene load: progress rises to 0.9 over three frames and stays there while allowSceneActivation is
	// false; then the scene loads at the end of a frame and the operation is done.
	public class AsyncOperation : YieldInstruction
	{
		internal int scene, steps;
		internal bool done;

		public bool allowSceneActivation = true;
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : steps >= 3 ? 0.9f : steps * 0.3f; } }
	}
}
