// Stand-in for the UnityEngine components and assets the game uses: renderers, sprites and
// textures, 2D colliders and bodies (no physics step), animators and audio (nothing is drawn or heard).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
	}

	public enum TextureFormat { RGBA32, DXT1 }

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = "" }; }
	}

	public class Font : Object { }
	public class RuntimeAnimatorController : Object { }
	public enum AnimatorUpdateMode { UnscaledTime }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
		public int sortingOrder;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		public float mass = 1f;
		public float gravityScale = 1f;
		/// <summary>The forces added, in order.</summary>
		public List<Vector2> forces = new List<Vector2>();
		public void AddForce(Vector2 force) { forces.Add(force); }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public AnimatorUpdateMode updateMode;
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public float time;
		public int playCount;
		public void Play() { playCount++; }
	}
}
