// Stand-in for the engine's TextAsset (UnityEngine), written for this project.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset (string text) { this.text = text; }

		public string text { get; private set; }
	}
}
