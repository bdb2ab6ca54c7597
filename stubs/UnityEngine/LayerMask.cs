// Stand-in for the engine's LayerMask (UnityEngine), written for this project.
namespace UnityEngine
{
	public struct LayerMask
	{
		// The project's layers.
		public static int NameToLayer (string layerName)
		{
			switch (layerName) {
			case "Default": return 0;
			case "Balls": return 8;
			case "Bullets": return 9;
			default: return -1;
			}
		}
	}
}
