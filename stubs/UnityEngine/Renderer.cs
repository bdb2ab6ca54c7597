// Stand-in for the engine's Renderer (UnityEngine), written for this project.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public bool castShadows = true;
		public bool receiveShadows = true;
		Material shared;

		public Material sharedMaterial { get { return shared; } set { shared = value; } }

		// The renderer's own material: on first use the shared one is copied for this renderer alone.
		public Material material {
			get {
				if ((object)shared == null || (object)shared.owner != this) {
					shared = (object)shared == null ? new Material () : new Material (shared);
					shared.owner = this;
				}
				return shared;
			}
			set { shared = value; }
		}
	}
}
