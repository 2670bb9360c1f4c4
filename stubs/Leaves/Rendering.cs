// Stand-in for Unity's rendering data, kept and not drawn: Renderer and its kinds, MeshFilter, Mesh,
// Material, Sprite, Texture, Light, RenderSettings, FogMode, QualitySettings, Cursor, CursorMode,
// UIVertex and GUIStyle.
namespace UnityEngine
{
	public class Mesh : Object { }
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUIStyle { }
	public struct UIVertex { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		internal Renderer owner; // the renderer whose own copy this is

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder;
		public Material sharedMaterial;

		// As in Unity, reading material gives this renderer its own copy of the shared one first.
		public Material material
		{
			get
			{
				if (sharedMaterial != null && (object)sharedMaterial.owner != this)
					sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)", owner = this };
				return sharedMaterial;
			}
			set => sharedMaterial = value;
		}
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public bool flipX;
	}

	public class MeshFilter : Component { public Mesh sharedMesh; }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public enum FogMode { Linear = 1, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f, ambientIntensity = 1f;
		public static Material skybox;
		public static Color fogColor, ambientLight;
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
		public static void SetQualityLevel(int index) { }
	}

	public enum CursorMode { Auto }

	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { } // no pointer is drawn
	}
}
