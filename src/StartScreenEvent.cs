/*
 * When allowed, connects Google, plays a tap and restarts the sequence from zero.
 */
using UnityEngine;

public class StartScreenEvent : USequencerClick
{
	public override void CallEvent()
	{
		if ( canPlay )
		{
			Google.Connect ();
			MasterAudio.PlaySound ("Tap");
			sequenceToPlay.RunningTime = 0;
			sequenceToPlay.Play();
		}
	}
}
