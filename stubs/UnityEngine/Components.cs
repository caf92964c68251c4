// Stand-in for the game engine: Renderer, Material, TextMesh, audio, particles, textures, GUI, Debug and Handheld.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material() { name = "Material"; }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string property, float value) { floats[property] = value; }

		public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] Material own;

		// The renderer's own copy, made from the shared material on first use, as the engine does.
		public Material material
		{
			get
			{
				if ((object)own == null || own != sharedMaterial) {
					own = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					own.name += " (Instance)";
					sharedMaterial = own;
				}
				return own;
			}
			set { own = sharedMaterial = value; }
		}

		/// <summary>
		/// Only one material is held here: the getter gives a one-element array and the setter
		/// keeps just the first, whereas a Unity renderer keeps all its materials.
		/// </summary>
		public Material[] materials
		{
			get { return new Material[] { material }; }
			set { material = value.Length > 0 ? value[0] : null; }
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
		public int samples, channels, frequency;

		public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.channels = channels;
			c.frequency = frequency;
			return c;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// No sound is made; the position moves only as Advance is called.
		/// </summary>
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; time = 0; }
		public void Pause() { playing = false; }

		// Moves the play position by real time; the end of the clip stops it or wraps round if looping.
		internal void Advance(float dt)
		{
			if (!playing || clip == null || !gameObject.activeInHierarchy) return;
			time += dt * pitch;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length;
			else Stop();
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Here isPlaying stays true until Stop, whereas Unity's non-looping systems stop on their
		/// own.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogWarning(object message, Object context) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void LogError(object message, Object context) { Log(message); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0, bool depthTest = true) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0, bool depthTest = true) { }
	}

	public static class Handheld
	{
		public static int count;

		public static void Vibrate() { count++; }
	}
}
