// Stand-in for the engine's SpriteRenderer (UnityEngine), written for this project.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
