/*
 * Base click handler that restarts sequenceToPlay from zero when allowed and not already playing.
 * It then plays a sound and vibrates when both vibration flags are set. Subclasses override
 * CallEvent, and back buttons also fire on the Escape key.
 */
using UnityEngine;

public class USequencerClick : MonoBehaviour 
{
	public USSequencer sequenceToPlay;
	
	public bool isBack = false;
	public bool isMenuOut = false;
	public bool isMenuIn = false;
	public bool canPlay = true;
	public bool vibrate = false;
	
	void Update ()
	{
		// Escape goes straight to CallEvent, so only CallEvent's sound plays.
		if ( isBack && Input.GetKeyUp(KeyCode.Escape) ) CallEvent ();
	}
	
	public void OnMouseUp ()
	{
		CallEvent ();
		
		// This sound plays after CallEvent, even when CallEvent returned early.
		if(isMenuOut || isBack)
			MasterAudio.PlaySound ("Menu Slide OUT Woosh");
		else if(isMenuIn)
			MasterAudio.PlaySound ("Menu Slide In Woosh");
		else 
			MasterAudio.PlaySound ("Tap");
	}
	
	public virtual void CallEvent ()
	{
		if ( canPlay )
		{
			if ( !sequenceToPlay ) return;
			if ( sequenceToPlay.IsPlaying ) return;
			sequenceToPlay.RunningTime = 0;
			sequenceToPlay.Play();
			
			if(isBack)
				MasterAudio.PlaySound ("Menu Slide OUT Woosh");
			else
				MasterAudio.PlaySound ("Tap");
			
			if(Data.vibrate && vibrate)
				Handheld.Vibrate ();
		}
	}
	
	public void Enable ()
	{
		canPlay = true;
	}
	
	public void Disable ()
	{
		canPlay = false;
	}
}
