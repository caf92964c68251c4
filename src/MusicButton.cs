/*
 * Represents one track on the music screen. Turning it on resumes the playlist if this track is
 * the current clip. Otherwise it picks the "Unlocked" or "Locked" playlist by Data.tracks and
 * triggers this track. Turning it off pauses the playlist only when asked. Clicks count only when
 * canPlay is set and no cross-fade is running. Each accepted click first lets the manager update
 * the other buttons.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour 
{
	public GameObject objectON;
	public GameObject objectOFF;
	public bool				 canPlay;
	public int				 trackIndex;
	public MusicScreenManager manager;
	public int clickTime=0;
	public bool crossFading = false;
	
	public		bool  toggle = true;
	
	public string playlistTrackName = string.Empty;
	
	public bool GetToggled ()
	{
		return toggle;
	}
	
	public void SetToggled ( bool toggle, bool ovr )
	{
		this.toggle = toggle;
		if(toggle)
			ToggleOn ();
		else
			ToggleOff (ovr);
	}
	
	void start () 
	{
		if(toggle)
			ToggleOn ();
		else
			ToggleOff (false);
	}
	
	public void ToggleOn ()
	{
		toggle = true;
		objectON.SetActive(true);
		objectOFF.SetActive(false);
		
		if(MasterAudio.CurrentPlaylistClipName == playlistTrackName)
			MasterAudio.ResumePlaylist();
		else
		{
			if(Data.tracks)
				MasterAudio.ChangePlaylistByName("Unlocked", false);
			else
				MasterAudio.ChangePlaylistByName("Locked", false);
			
			MasterAudio.TriggerPlaylistClip(playlistTrackName);
		}
	}

	public void ToggleOff (bool music)
	{
		toggle = false;
		objectON.SetActive(false);
		objectOFF.SetActive(true);
		
		if(music)
			MasterAudio.PausePlaylist ();
	}
	
	public void Toggle ()
	{		
		crossFading = PlaylistController.IsCrossFading;
		
		if(canPlay && !crossFading)
		{
			manager.ToggleAllOthers (this, true);
			
			if(toggle)
				ToggleOff(true);
			else
				ToggleOn ();
		}
	}
	
	public void OnMouseUp ()
	{
		Toggle ();
	}
}
