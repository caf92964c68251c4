/*
 * Restarts the back sequence when allowed and idle, then saves data with SpecialWrite.
 */
using UnityEngine;

public class StoreScreenBackEvent : USequencerClick
{	
	public override void CallEvent()
	{
		if ( canPlay )
		{
			if ( !sequenceToPlay ) return;
			if ( sequenceToPlay.IsPlaying ) return;
			sequenceToPlay.RunningTime = 0;
			sequenceToPlay.Play();
			
			Data.SpecialWrite ();
		}
	}
}
