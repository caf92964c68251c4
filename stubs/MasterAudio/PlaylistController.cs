// Stands in for the audio add-on's playlist controller: the current clip's position follows game time, evaluated when asked.
using System.Collections.Generic;
using UnityEngine;

public static class PlaylistController
{
	public enum AudioDuckingMode { NotDucking, SetToDuck, Ducked }

	public const float CrossFadeTime = 1f;
	public static float MasterVolume = 1f;
	internal static List<AudioClip> playlist;
	static int index;
	static AudioClip clip;
	static float position, last, fadeEnd;
	static bool paused;
	static AudioSource source;

	static PlaylistController()
	{
		Player.Resetting += delegate { playlist = null; clip = null; source = null; paused = false; position = last = 0; MasterVolume = 1f; };
	}

	// Moves the position by the game time gone since the last look; a clip's end starts the next one, cross-fading.
	static void Advance()
	{
		float now = Time.time;
		if (clip != null && !paused)
		{
			position += now - last;
			while (clip.length > 0 && position >= clip.length)
			{
				position -= clip.length;
				fadeEnd = now - position + CrossFadeTime;
				index = (index + 1) % playlist.Count;
				clip = playlist[index];
			}
		}
		last = now;
	}

	internal static void Use(List<AudioClip> list, bool playFirst, bool fade)
	{
		Advance();
		playlist = list;
		index = list.IndexOf(clip);
		if (playFirst) Play(0, fade);
	}

	internal static void Play(int i, bool fade)
	{
		Advance();
		if (playlist == null || playlist.Count == 0) return;
		index = i % playlist.Count;
		clip = playlist[index];
		position = 0;
		paused = false;
		fadeEnd = fade ? Time.time + CrossFadeTime : 0;
	}

	internal static void SetPaused(bool p) { Advance(); paused = p; }

	public static AudioClip CurrentPlaylistClip { get { Advance(); return clip; } }

	public static bool IsCrossFading { get { Advance(); return clip != null && Time.time < fadeEnd; } }

	public static void PlayNextSong() { Play(index + 1, true); }

	public static void PlayNextInstantSong() { Play(index + 1, false); }

	public static void InitializePlaylist() { Play(0, true); }

	// The percentage of the current clip played, e.g. "42%", or "" when nothing plays.
	public static string GetStatus()
	{
		Advance();
		if (clip == null) return "";
		if (source == null)
		{
			GameObject go = new GameObject("PlaylistController");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		source.clip = clip;
		source.time = position;
		source.volume = MasterVolume;
		return Mathf.RoundToInt(AudioUtil.GetAudioPlayedPercentage(source)) + "%";
	}
}
