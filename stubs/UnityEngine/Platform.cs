// Stand-in for the Unity engine's platform services: Time, Debug, Application, PlayerPrefs (kept in a plain
// text file in the data folder), Resources (text files beside the build, prefabs the host registered, blank
// placeholders for art and sound), WWW (a real HTTP GET), Screen, Input (fed by the host's taps),
// QualitySettings, Handheld and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.output(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Engine.output("Warning: " + message);
		public static void LogError(object message) => Engine.output("Error: " + message);
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath => PlayerPrefs.folder;
		public static string loadedLevelName => Engine.loadedLevelName;
		/// <summary>URLs asked to open, in order (the host prints them).</summary>
		public static List<string> openedUrls = new List<string>();

		public static void LoadLevel(string name) => Engine.RequestLoad(name);
		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
			Debug.Log("[OpenURL] " + url);
		}
		/// <summary>
		/// Writes a blank transparent PNG of the screen's size to the data folder, whereas Unity
		/// saves the rendered frame.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			var path = Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, Png.Blank(Screen.width, Screen.height));
			Debug.Log("[Screenshot] " + path);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string dataFolder;

		/// <summary>The data folder: saves and screenshots. Setting it reads the saves found there.</summary>
		public static string folder
		{
			get => dataFolder ?? (folder = Path.Combine(Path.GetTempPath(), "tap-game-data"));
			set
			{
				dataFolder = Path.GetFullPath(value);
				Directory.CreateDirectory(dataFolder);
				values = new Dictionary<string, string>();
				if (!File.Exists(FilePath)) return;
				foreach (var line in File.ReadAllLines(FilePath))
				{
					int i = line.IndexOf('=');
					if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1).Replace("\\n", "\n");
				}
			}
		}
		static string FilePath => Path.Combine(dataFolder, "PlayerPrefs.txt");
		static Dictionary<string, string> Values { get { _ = folder; return values; } }

		public static bool HasKey(string key) => Values.ContainsKey(key);
		/// <summary>
		/// A string value that parses as an integer is returned here, whereas Unity keeps int and
		/// string keys apart and returns defaultValue on a type mismatch.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString();
		public static void SetString(string key, string value) => Values[key] = value;
		public static void DeleteAll() => Values.Clear();
		public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value.Replace("\n", "\\n")));
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		/// <summary>Prefabs the host registered by path.</summary>
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		/// <summary>The Resources folder beside the build.</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load(path, null);
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type type)
		{
			if ((type == null || type == typeof(GameObject)) && prefabs.TryGetValue(path, out var prefab)) return prefab;
			if (type == null || type == typeof(TextAsset))
			{
				var dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
				var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
				if (file != null) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
				if (type != null) return null;
			}
			// A path with no asset still gets a placeholder, cached per type and path, whereas
			// Unity's Resources.Load returns null.
			var key = (type ?? typeof(GameObject)).Name + ":" + path;
			if (loaded.TryGetValue(key, out var cached)) return cached;
			var name = Path.GetFileName(path);
			Object made;
			if (type == typeof(Sprite)) made = new Sprite { name = name };
			else if (type == typeof(AudioClip)) made = new AudioClip { name = name };
			else if (type == typeof(GameObject) || type == null)
				made = Engine.Prefab(() =>
				{
					var go = new GameObject(name);
					go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
					return go;
				});
			else made = (Object)Activator.CreateInstance(type);
			made.name = name;
			return loaded[key] = made;
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> request;
		string failure;

		public WWW(string url)
		{
			this.url = url;
			request = Task.Run(async () =>
			{
				try
				{
					using var response = await client.GetAsync(url);
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					return await response.Content.ReadAsByteArrayAsync();
				}
				catch (Exception e)
				{
					failure = e.InnerException?.Message ?? e.Message;
					return new byte[0];
				}
			});
		}

		public string url { get; }
		public bool isDone => request.IsCompleted;
		public string error { get { request.Wait(); return failure; } }
		public byte[] bytes => request.Result;
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		public Texture2D texture
		{
			get
			{
				var b = bytes;
				// Only a PNG's width and height are read from its header; no pixels are decoded,
				// and any other data, JPG included, gives an 8 by 8 texture.
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				return png ? new Texture2D(Png.Int(b, 16), Png.Int(b, 20)) : new Texture2D(8, 8);
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed sizes the host can set, unlike Unity, where Screen.width and height are
		/// read-only and come from the display.
		/// </summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public static class Input
	{
		static bool pressed, down;
		public static Vector3 mousePosition { get; private set; }

		/// <summary>The host's tap: the button is down and held for the next frame, at that screen point.</summary>
		public static void Tap(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			pressed = down = true;
		}
		internal static void EndFrame() => pressed = down = false;
		/// <summary>
		/// Only button 0 is fed, and a tap is held for just one frame since EndFrame clears both
		/// flags, whereas Unity reports GetMouseButton every frame the button stays down.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && pressed;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld
	{
		/// <summary>
		/// The style is ignored here, unlike Unity, which applies it on Android.
		/// </summary>
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() => Debug.Log("[Handheld] activity indicator on");
		public static void StopActivityIndicator() => Debug.Log("[Handheld] activity indicator off");
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SortingLayerAttribute : Attribute { }

	/// <summary>A real PNG file of a blank (transparent) image of the given size.</summary>
	static class Png
	{
		public static int Int(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

		public static byte[] Blank(int width, int height)
		{
			var raw = new byte[(width * 4 + 1) * height];
			var zipped = new MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(zipped, System.IO.Compression.CompressionLevel.Fastest, true)) z.Write(raw, 0, raw.Length);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			Put(header, 0, width);
			Put(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", zipped.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Put(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			var len = new byte[4];
			Put(len, 0, data.Length);
			s.Write(len);
			s.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (var b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			var c = new byte[4];
			Put(c, 0, (int)~crc);
			s.Write(c);
		}
	}
}
