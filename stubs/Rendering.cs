// Stand-in for Unity's renderers, lights, particles and sound: they keep their values only; no
// pixels are drawn and no sound is played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, even one that does not exist, unlike Unity, which
		/// returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Shader shader;
		public Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color value) { colors[name] = value; }
		internal Material Clone() { var m = (Material)MemberwiseClone(); m.colors = new Dictionary<string, Color>(colors); return m; }
	}

	/// <summary>Each renderer has its own material.</summary>
	public class Renderer : Component
	{
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public float pixelsPerUnit;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture?.name };
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	public class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class ParticleSystem : Component
	{
		public Color startColor = new Color(1, 1, 1, 1);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		float _volume = 1f;
		public AudioClip clip;
		public float pitch = 1f;
		/// <summary>Held between 0 and 1, as in Unity.</summary>
		public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
	}
}
