// Stand-in for the Unity 3.x engine (not Unity's code): assets. The game's art and sound are not in the
// repository, so materials, textures and clips are blank; text assets and files are read for real.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Texture mainTexture = Engine.blankTexture;

		public Vector2 mainTextureScale
		{
			get { Vector2 v; return scales.TryGetValue("_MainTex", out v) ? v : new Vector2(1f, 1f); }
			set { scales["_MainTex"] = value; }
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }

		internal override Object Copy()
		{
			Material m = new Material();
			m.name = name;
			m.color = color;
			m.mainTexture = mainTexture;
			foreach (KeyValuePair<string, Vector2> kv in offsets) m.offsets[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, Vector2> kv in scales) m.scales[kv.Key] = kv.Value;
			return m;
		}
	}

	public class Texture : Object
	{
		internal int w = 16, h = 16;

		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		byte[] image;

		internal Texture2D(int width, int height) { w = width; h = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>
		/// Apply, Compress and ReadPixels do nothing in this stub, so a texture's pixels never
		/// change. In Unity, ReadPixels copies screen pixels into the texture and Apply uploads the
		/// changes.
		/// </summary>
		public void Apply() { }
		public void Compress(bool highQuality) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		// Keeps the encoded image and takes its size when it is a PNG.
		public bool LoadImage(byte[] data)
		{
			image = data;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			// This stub returns true for any bytes and only reads the size from a PNG, so other
			// data keeps the previous size. Unity decodes PNG or JPG data and returns false when
			// it cannot.
			return true;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];

		public void RecalculateBounds() { }

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 f = Vector3.Cross(b - a, c - a);
				for (int k = 0; k < 3; k++) n[triangles[i + k]] = n[triangles[i + k]] + f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}

		internal override Object Copy()
		{
			Mesh m = new Mesh();
			m.name = name;
			m.vertices = (Vector3[])vertices.Clone();
			m.normals = (Vector3[])normals.Clone();
			m.uv = (Vector2[])uv.Clone();
			m.colors = (Color[])colors.Clone();
			m.triangles = (int[])triangles.Clone();
			return m;
		}
	}

	public class AudioClip : Object
	{
		internal float length = Engine.clipLength;
	}

	public class AnimationClip : Object { }
	public class Font : Object { public Material material; }
	public class Shader : Object { }
	public class Flare : Object { }
	public class PhysicMaterial : Object { }
	public class AssetBundle : Object { }
	public class ScriptableObject : Object { }

	public class TextAsset : Object
	{
		public string text = string.Empty;
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadAsset(path, null); }
		public static Object Load(string path, Type type) { return Engine.LoadAsset(path, type); }
		public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.AllObjects(type); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	// Reads file:// addresses; anything else, or a missing file, gives a blank texture: no network.
	public sealed class WWW
	{
		readonly byte[] bytes;

		public WWW(string url)
		{
			if (url.StartsWith("file://", StringComparison.Ordinal))
			{
				string path = url.Substring("file://".Length);
				if (File.Exists(path)) bytes = File.ReadAllBytes(path);
			}
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(16, 16);
				LoadImageIntoTexture(t);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (bytes != null) tex.LoadImage(bytes);
		}
	}
}
