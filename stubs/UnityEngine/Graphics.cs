// Stand-in for the Unity engine (a host that cannot be had here): physics that only records, and
// rendering that draws nothing.
using System.Buffers.Binary;
using System.IO.Compression;
using System.IO.Hashing;

namespace UnityEngine
{
	public class Collider2D : Behaviour { }
	public class CircleCollider2D : Collider2D { }
	public class BoxCollider2D : Collider2D { }
	public enum ForceMode2D { Impulse = 1 }

	// Nothing moves by itself: a body only keeps the velocity that impulses give it.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;

		public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (1 / mass);
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Contains((collider1, collider2));
	}

	public class Animator : Behaviour
	{
		// The stand-in's own: the state last played.
		public string state;

		public void Play(string stateName) => state = stateName;
	}

	public class MaterialPropertyBlock
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetFloat(string name, float value) => values[name] = value;
		public void SetColor(string name, Color value) => values[name] = value;
		public float GetFloat(string name) => (float)values.GetValueOrDefault(name, 0f);
		public Color GetColor(string name) => (Color)values.GetValueOrDefault(name, default(Color));
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		MaterialPropertyBlock block = new MaterialPropertyBlock();

		public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.values = new Dictionary<string, object>(block.values);

		public void SetPropertyBlock(MaterialPropertyBlock properties) => block = new MaterialPropertyBlock { values = new Dictionary<string, object>(properties.values) };
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, where Unity returns null for a shader it can't find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;

		public Material(Shader shader) => this.shader = shader;

		public Material(Material source) : this(source.shader) { }
	}

	public class Camera : Behaviour
	{
		public int pixelWidth = 640;
		public int pixelHeight = 360;
		public RenderTexture targetTexture;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

		// There is no renderer here: nothing is drawn.
		public void Render() { }
	}

	public enum TextureFormat { ARGB32 }

	public class RenderTexture : Object
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { }
	}

	public class Texture2D(int width, int height, TextureFormat format, bool mipChain) : Object
	{
		public readonly int width = width, height = height;

		// Nothing was drawn, so the pixels stay blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		/// <summary>
		/// Always encodes all-zero pixels of the texture's size, whatever was read, while Unity
		/// encodes the texture's own pixels.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream rows = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(rows, CompressionLevel.Optimal))
			{
				zlib.Write(new byte[(width * 4 + 1) * height]);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", rows.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			byte[] number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(typed);
			BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(typed));
			png.Write(number);
		}
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename, int superSize)
		{
			// Writes the file at once, sized from Camera.main's fixed 640 by 360 times superSize,
			// where Unity captures the screen at the end of the frame.
			Texture2D shot = new Texture2D(Camera.main.pixelWidth * superSize, Camera.main.pixelHeight * superSize, TextureFormat.ARGB32, false);
			File.WriteAllBytes(filename, shot.EncodeToPNG());
		}
	}
}
