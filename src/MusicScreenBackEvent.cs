/*
 * Restarts the back sequence from zero when allowed and idle. It then switches audio to the "Menu"
 * playlist and the "Chill Menu" clip.
 */
using UnityEngine;

public class MusicScreenBackEvent : USequencerClick
{
	public override void CallEvent()
	{
		if ( canPlay )
		{
			if ( !sequenceToPlay ) return;
			if ( sequenceToPlay.IsPlaying ) return;
			sequenceToPlay.RunningTime = 0;
			sequenceToPlay.Play();
			
			MasterAudio.ChangePlaylistByName ("Menu", false);
			MasterAudio.TriggerPlaylistClip ("Chill Menu");
		}
	}
}
