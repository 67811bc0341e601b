// Stand-in for Unity's Application, Screen, Input, SystemInfo and immediate-mode GUI.
// The device is a portrait phone; keys are pressed by a test.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, tvOS = 31
	}

	public static class Application
	{
		private static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "game-save");

		// The host sets where the save lives; Unity fixes it per device.
		public static string persistentDataPath
		{
			get { return _persistentDataPath; }
			// Unity's persistentDataPath cannot be set. Here, setting it also drops the cached
			// prefs, so the next PlayerPrefs call reads the file in the new folder.
			set { _persistentDataPath = value; PlayerPrefs.Reload(); }
		}

		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static string version { get; set; } = "1.0.0";
		public static string identifier { get; set; } = "com.game.restaurant";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static int targetFrameRate { get; set; }
		public static bool isQuitting { get; set; } // a new start clears it

		// The URLs the game asked the device to open.
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}

		/// <summary>
		/// Unlike Unity's Quit, which ends the player, nothing stops here: the messages are sent
		/// and the prefs saved. Only Engine.Run stops running frames once isQuitting is set, and a
		/// second call does nothing.
		/// </summary>
		public static void Quit()
		{
			if (isQuitting)
				return;
			isQuitting = true;
			// as a phone closes an app: it loses focus and pauses, then quits
			Engine.Broadcast("OnApplicationFocus", false);
			Engine.Broadcast("OnApplicationPause", true);
			Engine.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class Screen
	{
		public static int width { get; set; } = 750;
		public static int height { get; set; } = 1334;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

	public static class Input
	{
		private static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; }

		// The key goes down in the next frame.
		public static void PressKey(KeyCode key)
		{
			_pressed.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _down.Contains(key);
		}

		internal static void BeginFrame()
		{
			_down.Clear();
			_down.UnionWith(_pressed);
			_pressed.Clear();
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed name here, where Unity reports the device's model.
		/// </summary>
		public static string deviceModel { get { return "Headless"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4 }

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public static class GUI
	{
		// What was drawn in the last OnGUI calls: there is no screen.
		public static readonly List<string> drawn = new List<string>();

		public static void Box(Rect position, string text)
		{
			Draw(text);
		}

		/// <summary>
		/// The position and style are ignored; only the text is kept.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw(text);
		}

		private static void Draw(string text)
		{
			if (drawn.Count > 100)
				drawn.RemoveAt(0);
			drawn.Add(text);
		}
	}

	public static class ImageConversion
	{
		// A blank (transparent) PNG of the texture's size.
		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			int width = Math.Max(1, tex.width), height = Math.Max(1, tex.height);
			byte[] raw = new byte[(width * 4 + 1) * height];
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			WriteChunk(png, "IHDR", header.ToArray());
			MemoryStream data = new MemoryStream();
			using (System.IO.Compression.ZLibStream zlib = new System.IO.Compression.ZLibStream(data, System.IO.Compression.CompressionLevel.Fastest, true))
				zlib.Write(raw, 0, raw.Length);
			WriteChunk(png, "IDAT", data.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteInt(Stream stream, int value)
		{
			stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
		}

		private static uint Crc32(byte[] bytes)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return ~crc;
		}

		private static void WriteChunk(Stream stream, string type, byte[] data)
		{
			byte[] chunk = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, chunk, 0);
			Buffer.BlockCopy(data, 0, chunk, 4, data.Length);
			WriteInt(stream, data.Length);
			stream.Write(chunk, 0, chunk.Length);
			WriteInt(stream, (int)Crc32(chunk));
		}
	}
}
