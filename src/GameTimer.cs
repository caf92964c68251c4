/*
 * Runs a countdown from runTime seconds. Update derives the remaining time from Time.time and
 * lastStartTime, draws it as an arc and a label, and calls Tick on each whole-second change. Tick
 * plays the countdown sounds and calls Completed at -1. StartTimer and SetTime run CountUp first,
 * which holds the timer PAUSED while the label climbs to the new total, then sets RUNNING. Pause
 * and Resume shift lastStartTime so paused time is not counted.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameTimer : MonoBehaviour 
{
	public UILabel 				 timerText;
	public BuildCircleMesh 		 circle;
	public EventHandler<EventArgs> ItemEvent = null;
	
	public float				 progress;
	public bool 				 bothAngles;
	public ProgressTimerState    state;
	public USSequencer			 completedSequence;
	
	public float				 startTime;
	public float				 gameTime;
	public float				 endTime;
	public float				 lastStartTime;
	public float				 pauseTime;
	private int					 previousTime;
	
	public float				 runTime = 1;
	public float				 tempRunTime = 1;
	public float				 countUpTime = 1;
	
	public GameObject			 freezeObject;
	public ParticleSystem		 freezeParticle;
	
	public void Start () 
	{
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if(state == ProgressTimerState.RUNNING)
		{
			// Example: with runTime 30 and 12.5 s elapsed, gameTime is 17.5, progress is 210
			// degrees and the label shows 17.
			gameTime = runTime - (Time.time - lastStartTime);
			progress = (gameTime / runTime) * 360;
			circle.endAngle = progress;
			
			// The cast truncates toward zero, so values from -0.99 to 0.99 all give 0. Tick
			// therefore sees -1 only once gameTime reaches -1, a full second after zero.
			int newTime = (int)gameTime;
			
			// The clamp keeps the label from showing negative numbers during that last second.
			timerText.text = Mathf.Clamp(newTime, 0, 9999) + string.Empty;
			
			if(newTime != previousTime)
				Tick (newTime);
			
			previousTime = newTime;
			
		}
	}

	public void StartTimer ()
	{
		startTime = lastStartTime = Time.time;
		tempRunTime = runTime;
		
		StartCoroutine (CountUp ());
	}
	
	public void SetTime ( int time )
	{
		runTime = tempRunTime = time;
		lastStartTime = Time.time;
		
		// The count-up only runs when the new total differs from the current whole seconds.
		if(runTime != (int)gameTime)
			StartCoroutine (CountUp());
		
		KillFreeze ();
	}
	
	public void SpawnFreeze ()
	{
		freezeObject.SetActive(true);
		freezeParticle.Play ();
	}
	
	public void KillFreeze ()
	{
		// The particles are stopped only while the freeze object is active; the object is then
		// always hidden and the completed sequence stopped.
		if(freezeObject.activeSelf)
			freezeParticle.Stop ();
		
		freezeObject.SetActive (false);
		completedSequence.Stop();
	}
	
	public IEnumerator CountUp ()
	{
		int prev  = (int)gameTime;
		state = ProgressTimerState.PAUSED;
		
		// The label steps up one per pause, so the climb lasts about countUpTime. For example,
		// countUpTime 1, prev 20 and total 30 give 0.1 s per step over 11 steps, from 20 to 30
		// inclusive.
		float pause = countUpTime / (tempRunTime - prev);
		for(int i = prev; i <= tempRunTime; i++) 
		{
			timerText.text = (i) + string.Empty;
			yield return new WaitForSeconds(pause);
			
			progress = (i / tempRunTime) * 360;
			circle.endAngle = progress;
		}
		
		// The countdown restarts from now, so the time spent counting up is not deducted.
		lastStartTime = Time.time;
		gameTime = prev;
		state = ProgressTimerState.RUNNING;
	}
	
	public void Tick ( int t )
	{
		switch(t)
		{
			case 10:
				MasterAudio.PlaySound ("Timer 10");
				break;
			case 5:
				MasterAudio.PlaySound ("Timer 05");
				break;
			case 4:
				MasterAudio.PlaySound ("Timer 04");
				break;
			case 3:
				MasterAudio.PlaySound ("Timer 03");
				break;
			case 2:
				MasterAudio.PlaySound ("Timer 02");
				break;
			case 1:
				MasterAudio.PlaySound ("Timer 01");
				break;
			case 0:
				MasterAudio.PlaySound ("Timer 00");
				break;
			default:
				if(t == -1)
				{
					Completed ();
				}
				break;
		}
	}
	
	public void Reset ()
	{
		progress = 0;
		circle.endAngle = progress;
		state = ProgressTimerState.STOPPED;
	}
	
	public void Completed ()
	{
		// This is the elapsed time since StartTimer, and it is added to the stored total.
		endTime = Time.time - startTime;
		state = ProgressTimerState.STOPPED;
		
		Data.IncrementTime ((int)endTime);
		ItemEvent(this, new EventArgs());
		
		if(!completedSequence) return;
		// The sequence restarts from zero only if it exists and is not already playing.
		if(completedSequence.IsPlaying) return;
		
		completedSequence.RunningTime = 0;
		completedSequence.Play();
	}
	
	public void Play ()
	{
		Reset ();
		state = ProgressTimerState.RUNNING;
	}
	
	public void Pause ()
	{
		state = ProgressTimerState.PAUSED;
		pauseTime = Time.time;
	}
	
	public void Resume ()
	{
		if(state != ProgressTimerState.RUNNING)
		{	
			state = ProgressTimerState.RUNNING;
			// Example: paused at 50 s and resumed at 55 s moves lastStartTime 5 s later, so the
			// remaining time is unchanged.
			lastStartTime += Time.time - pauseTime;
		}
	}
	
	public void SetProgress ( float progress )
	{
		this.progress = progress;
	}
}
