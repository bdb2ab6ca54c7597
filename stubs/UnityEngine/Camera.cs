// Stand-in for the engine's Camera (UnityEngine), written for this project.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic;
		public Rect rect = new Rect (0f, 0f, 1f, 1f);

		// The camera being rendered, while the frame is rendered.
		public static Camera current { get; internal set; }

		// The first enabled camera of a live object.
		public static Camera main {
			get {
				foreach (var g in EngineHost.objects)
					foreach (var c in g.components) {
						var cam = c as Camera;
						if ((object)cam != null && cam.isEnabled && !cam.destroyed && g.Live) return cam;
					}
				return null;
			}
		}

		// For an orthographic view: the screen's centre is the camera's position, its height 2 × orthographicSize.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (
				c.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
				c.z + position.z);
		}
	}
}
