/*
 * Drives one powerup button. The stored Freezes, Skips or Ubers count, or 1 when ignoreData is
 * set, decides whether the enabled or disabled object shows and whether canPlay is on. A click
 * needs canPlay and a ship that can fire. Skip and uber are refused while an uber round is loaded;
 * the button then greys for a second. An accepted click disables the button, plays its sequence
 * and sounds, and may vibrate. ProgressTimer calls Finish when its cooldown completes.
 */
using UnityEngine;
using System.Collections;

public class PowerupClick : MonoBehaviour 
{
	public USSequencer sequenceToPlay;
	public GameObject 	enabledObject;
	public GameObject	disabledObject;
	public PowerupType  type;
	public bool			isNGUI = false;
	public RetroPlayer	player;
	public ProgressTimer progress;
	public bool 		ignoreData = false;
	
	public bool			canPlay = true;
	
	void Start ()
	{
		// 1 is kept when data is ignored or the type matches none of the three, so the button
		// starts usable.
		int val = 1;
		
		if(!ignoreData)
		{
			if(type == PowerupType.FREEZE)
				val = Data.Freezes;
			else if(type == PowerupType.SKIP)
				val = Data.Skips;
			else if(type == PowerupType.UBER) 
				val = Data.Ubers;
		}
		
		enabledObject.SetActive(val > 0);
		disabledObject.SetActive(val <= 0);
		canPlay = val > 0;
	}
	
	public void CheckStatus ()
	{
		int val = 1;
		
		if(!ignoreData)
		{
			if(type == PowerupType.FREEZE)
				val = Data.Freezes;
			else if(type == PowerupType.SKIP)
				val = Data.Skips;
			else if(type == PowerupType.UBER) 
				val = Data.Ubers;
		}
		
		// The display is only restored while the cooldown timer is stopped, so a running cooldown
		// keeps the button greyed.
		if(progress.state == ProgressTimerState.STOPPED)
		{
			// This only ever switches the enabled object on; with a count of zero it is left as it
			// was.
			if(val >= 1)
				enabledObject.SetActive (true);
			
			disabledObject.SetActive(val <= 0);
			canPlay = val > 0;
		}
	}
	
	public void Finish ()
	{
		int val = 1;
		
		if(!ignoreData)
		{
			if(type == PowerupType.FREEZE)
				val = Data.Freezes;
			else if(type == PowerupType.SKIP)
				val = Data.Skips;
			else if(type == PowerupType.UBER) 
				val = Data.Ubers;
		}
		
		enabledObject.SetActive (val > 0);
		disabledObject.SetActive (val <= 0);
		canPlay = val > 0;
		
		// The ready sound plays only when at least one use remains.
		if(val > 0)
			MasterAudio.PlaySound ("PowerUp Ready Noise");
	}
	
	public void OnMouseUp ()
	{
		CallEvent ();
	}
	
	public void OnPress (bool isDown)
	{
		if(!isDown)
			CallEvent ();
	}
	
	public virtual void CallEvent ()
	{
		if(canPlay && player.ship.canFire)
		{
			if(type == PowerupType.SKIP || type == PowerupType.UBER)
			{
				// A loaded uber round blocks skip and uber, but not freeze.
				if(player.ship.magazine.GetLoadedRound() == CoreType.UBER)
				{
					StartCoroutine(ClickDisable ());
					return;
				}
			}
			
			// A missing or still-playing sequence ends the click before any state changes.
			if ( !sequenceToPlay ) return;
			if ( sequenceToPlay.IsPlaying ) return;
			
			// The button is disabled first, so further taps are ignored until Finish or
			// CheckStatus enables it again.
			Disable ();
			enabledObject.SetActive (false);
			disabledObject.SetActive (true);
			sequenceToPlay.RunningTime = 0;
			sequenceToPlay.Play();

			MasterAudio.PlaySound ("PowerUp Select Noise");
			
			if(type == PowerupType.SKIP)
				MasterAudio.PlaySound ("Skip Noise");
			else if(type == PowerupType.FREEZE)
				MasterAudio.PlaySound ("Freeze Noise");
			else if(type == PowerupType.UBER)
				MasterAudio.PlaySound ("Uber 1 Sec Loop");
			
			if(Data.vibrate)
				VibrationManager.Vibrate(50);
		}
	}
	
	public IEnumerator ClickDisable ()
	{
		enabledObject.SetActive (false);
		disabledObject.SetActive (true);
		// After one second the same count and timer checks as CheckStatus decide whether the
		// button comes back.
		yield return new WaitForSeconds(1);
				
		int val = 1;
		if(!ignoreData)
		{
			if(type == PowerupType.FREEZE)
				val = Data.Freezes;
			else if(type == PowerupType.SKIP)
				val = Data.Skips;
			else if(type == PowerupType.UBER) 
				val = Data.Ubers;
		}
		
		if(progress.state == ProgressTimerState.STOPPED)
		{
			if(val >= 1) enabledObject.SetActive (true);
			disabledObject.SetActive(val <= 0);
			canPlay = val > 0;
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
