// Stand-in for Unity's Camera and CameraClearFlags. Nothing is drawn and there is no projection: the
// screen (Screen.width x Screen.height pixels, origin bottom left) shows the ground plane y = 0 straight
// from above, centred on the focus, the point where the camera's forward axis meets y = 0 (the point
// under the camera if it does not look down). Screen x grows with world x, screen y with world z, at
// U = 2 * d * tan(fieldOfView / 2) / Screen.height world units per pixel, d the distance from the camera
// to the focus.
// ScreenPointToRay gives a ray straight down from the camera's height over that ground point, and
// WorldToScreenPoint is its inverse (z = the camera's height above the point).
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float fieldOfView = 60f;

		// The enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var c in Engine.Active<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		Vector3 Focus(out float unitsPerPixel)
		{
			Vector3 pos = transform.position, fwd = transform.TransformDirection(0f, 0f, 1f);
			float d = Mathf.Abs(pos.y);
			Vector3 focus = new Vector3(pos.x, 0f, pos.z);
			if (fwd.y < -1e-3f)
			{
				d = -pos.y / fwd.y;
				focus = pos + fwd * d;
			}
			float view = 2f * d * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			unitsPerPixel = view / Screen.height;
			return focus;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 f = Focus(out float u);
			return new Ray(new Vector3(f.x + (position.x - Screen.width * 0.5f) * u, transform.position.y, f.z + (position.y - Screen.height * 0.5f) * u), Vector3.down);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 f = Focus(out float u);
			return new Vector3((position.x - f.x) / u + Screen.width * 0.5f, (position.z - f.z) / u + Screen.height * 0.5f, transform.position.y - position.y);
		}
	}
}
