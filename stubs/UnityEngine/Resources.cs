// Stand-in for Unity's assets: Resources.Load reads the Resources/ folder next to the program.
// There is no art: textures, audio and render targets are blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly string[] _textExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		// A prefab as the editor would have saved it: what Instantiate builds on each copy.
		public static void RegisterPrefab(string path, Action<GameObject> build)
		{
			GameObject template = new GameObject(Path.GetFileName(path), false);
			template.prefabBuild.Add(build);
			_prefabs[path] = template;
		}

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset))
			{
				foreach (string extension in _textExtensions)
				{
					string file = Path.Combine(root, path + extension);
					if (File.Exists(file))
						return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) } as T;
				}
				return null;
			}
			GameObject prefab;
			if (_prefabs.TryGetValue(path, out prefab))
			{
				if (typeof(T) == typeof(GameObject))
					return prefab as T;
				if (typeof(T) == typeof(Transform))
					return prefab.transform as T;
			}
			// Any other type, such as Texture2D or AudioClip, gives null in this stub, where Unity
			// would load the asset found at that path.
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation operation = new AsyncOperation();
			// Frees nothing in this stub; the operation only finishes when Engine.onFrame next
			// fires, whereas Unity unloads unreferenced assets.
			Engine.onFrame += Done;
			return operation;

			void Done()
			{
				Engine.onFrame -= Done;
				operation.isDone = true;
			}
		}
	}

	public class TextAsset : Object
	{
		private readonly byte[] _bytes;

		public TextAsset(byte[] bytes)
		{
			_bytes = bytes;
		}

		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text))
		{
		}

		public byte[] bytes { get { return _bytes; } }
		public string text { get { return Encoding.UTF8.GetString(_bytes); } }
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		/// <summary>
		/// Copies no pixels in this stub, unlike Unity, which reads them from the active render
		/// target into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName { get; set; }
		public int sortingOrder { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public struct Hash128
	{
		private readonly string _value;

		public Hash128(string value)
		{
			_value = value;
		}

		public static bool operator ==(Hash128 hash1, Hash128 hash2)
		{
			return hash1._value == hash2._value;
		}

		public static bool operator !=(Hash128 hash1, Hash128 hash2)
		{
			return !(hash1 == hash2);
		}

		public override bool Equals(object obj)
		{
			return obj is Hash128 && this == (Hash128)obj;
		}

		public override int GetHashCode()
		{
			return _value == null ? 0 : _value.GetHashCode();
		}
	}

	public class AssetBundleManifest : Object
	{
		private readonly Dictionary<string, Hash128> _bundles;

		public AssetBundleManifest(Dictionary<string, Hash128> bundles)
		{
			_bundles = bundles;
		}

		public string[] GetAllAssetBundles()
		{
			return new List<string>(_bundles.Keys).ToArray();
		}

		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			Hash128 hash;
			_bundles.TryGetValue(assetBundleName, out hash);
			return hash;
		}
	}
}
