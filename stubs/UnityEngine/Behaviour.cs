// Stand-in for the engine's Behaviour (UnityEngine), written for this project.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				var mb = this as MonoBehaviour;
				if ((object)mb != null) EngineHost.EnabledChanged (mb);
			}
		}
	}
}
