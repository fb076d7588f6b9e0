// Stand-in for the Unity engine's cameras, renderers, assets, sound sources and Animator. Nothing is drawn
// or heard: each keeps the state the scripts set and read. The Animator advances layer 0's normalized
// time and sends its timed events by name, as animation clips do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5.68f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		/// <summary>
		/// Takes the first camera tagged MainCamera without checking that it is enabled, whereas
		/// Unity's Camera.main returns the first enabled one.
		/// </summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		Rect PixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		float UnitsPerPixel => orthographicSize * 2 / PixelRect.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var r = PixelRect;
			var pos = transform.position;
			return new Vector3(pos.x + (p.x - r.x - r.width / 2) * UnitsPerPixel, pos.y + (p.y - r.y - r.height / 2) * UnitsPerPixel, p.z + pos.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var r = PixelRect;
			var pos = transform.position;
			return new Vector3(r.x + r.width / 2 + (p.x - pos.x) / UnitsPerPixel, r.y + r.height / 2 + (p.y - pos.y) / UnitsPerPixel, p.z - pos.z);
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
		public bool enabled { get; set; } = true;
	}

	public class Sprite : Object
	{
		public Rect rect { get; internal set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name, rect = rect };
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Mesh : Object { }
	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}
	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}
	public class MeshRenderer : Renderer
	{
		public Material material { get; set; }
	}

	public class ParticleSystem : Component
	{
		public float duration { get; set; } = 1;
		[NonSerialized] float? bornAt;
		public bool IsAlive() => IsAlive(true);
		public bool IsAlive(bool withChildren)
		{
			// Age counts from the first IsAlive call rather than from any play, and withChildren
			// is ignored, whereas Unity reports whether particles are actually alive.
			bornAt ??= Time.time;
			return Time.time - bornAt.Value < duration;
		}
	}

	public class Canvas : Behaviour
	{
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// Ignores cam and the rect's size, pivot, rotation and scale, and always returns true,
			// whereas Unity maps the point through the camera and returns false when the
			// rectangle's plane is not hit.
			localPoint = screenPoint - new Vector2(Screen.width / 2f, Screen.height / 2f) - (Vector2)rect.position;
			return true;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// These are empty: no pixels are read or uploaded, so EncodeToPNG gives a blank image.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG() => Png.Blank(width, height);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}

	public class Animator : Behaviour
	{
		/// <summary>Length of the clip on layer 0, in seconds; set by whoever builds the prefab.</summary>
		public float length = 1;
		/// <summary>Events: at a normalized time, a method sent by name to this object.</summary>
		public List<(float at, string method)> events = new List<(float, string)>();
		public float speed { get; set; } = 1;
		[NonSerialized] float normalizedTime;
		[NonSerialized] string state;
		[NonSerialized] Dictionary<string, int> integers = new Dictionary<string, int>();

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = normalizedTime };
		public void Play(string stateName, int layer = -1, float normalizedTime = 0)
		{
			state = stateName;
			this.normalizedTime = normalizedTime;
		}
		public void SetInteger(string name, int value) => integers[name] = value;

		internal void Tick(float dt)
		{
			float before = normalizedTime;
			normalizedTime += dt * speed / length;
			foreach (var e in events)
				if (e.at > before && e.at <= normalizedTime || before == 0 && e.at == 0 && normalizedTime > 0) gameObject.SendMessage(e.method);
		}
	}
}
