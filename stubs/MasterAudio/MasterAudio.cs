// Stands in for the audio add-on's sound front: named playlists and a log of sounds played and stopped (no audio device).
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
	public static List<string> Log = new List<string>();
	public static float MasterVolumeLevel = 1f;
	static Dictionary<string, List<AudioClip>> playlists = new Dictionary<string, List<AudioClip>>();

	static MasterAudio()
	{
		Player.Resetting += delegate { Log.Clear(); MasterVolumeLevel = 1f; playlists.Clear(); };
	}

	// The first playlist added becomes the current one and starts playing, as a controller set to play on load.
	public static void AddPlaylist(string name, params AudioClip[] clips)
	{
		playlists[name] = new List<AudioClip>(clips);
		if (PlaylistController.playlist == null) PlaylistController.Use(playlists[name], true, false);
	}

	public static void PlaySound(string name) { Log.Add("play " + name); }

	public static void StopAllOfSound(string name) { Log.Add("stop " + name); }

	public static void ChangePlaylistByName(string name, bool playFirst)
	{
		List<AudioClip> list;
		if (playlists.TryGetValue(name, out list)) PlaylistController.Use(list, playFirst, true);
		else Debug.LogWarning("No playlist named " + name);
	}

	public static string CurrentPlaylistClipName
	{
		get { AudioClip c = PlaylistController.CurrentPlaylistClip; return c != null ? c.name : null; }
	}

	public static void PausePlaylist() { PlaylistController.SetPaused(true); }

	public static void ResumePlaylist() { PlaylistController.SetPaused(false); }

	public static void TriggerPlaylistClip(string clipName)
	{
		List<AudioClip> list = PlaylistController.playlist;
		int i = -1;
		if (list != null)
			for (int j = 0; j < list.Count; j++)
				if (list[j].name == clipName) i = j;
		if (i >= 0) PlaylistController.Play(i, true);
		else Debug.LogWarning("No clip named " + clipName + " in the current playlist");
	}
}
