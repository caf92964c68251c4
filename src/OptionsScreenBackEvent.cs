/*
 * Restarts the back sequence when allowed and idle, then saves the options.
 */
using UnityEngine;

public class OptionsScreenBackEvent : USequencerClick
{
	public override void CallEvent()
	{
		if ( canPlay )
		{
			if ( !sequenceToPlay ) return;
			if ( sequenceToPlay.IsPlaying ) return;
			sequenceToPlay.RunningTime = 0;
			sequenceToPlay.Play();
			
			Data.WriteOptions ();
		}
	}
}
