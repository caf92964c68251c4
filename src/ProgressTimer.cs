/*
 * Fills circle at 360/runTime degrees per second while running. Once past 380 degrees it stops and
 * calls powerup.Finish to end the cooldown.
 */
using UnityEngine;

public class ProgressTimer : MonoBehaviour 
{
	public BuildCircleMesh 	circle;
	public PowerupClick 	powerup;
	public float 			progress;
	public bool 			bothAngles;
	public ProgressTimerState    state;

	public float			runTime = 1;

	private void Update () 
	{
		if(state == ProgressTimerState.RUNNING)
		{
			// Example: runTime 10 gives 36 degrees per second, so the 380 limit passes after about
			// 10.6 s.
			progress += Time.deltaTime * (360 / runTime);
			
			if(progress > 380)
			{
				Reset ();
				powerup.Finish ();
			}
			
			circle.endAngle = progress;
		}
	}
	
	public void Reset ()
	{
		progress = 0;
		state = ProgressTimerState.STOPPED;
	}
	
	public void Play ()
	{
		Reset ();
		state = ProgressTimerState.RUNNING;
	}
	
	public void Pause ()
	{
		state = ProgressTimerState.PAUSED;
	}
	
	public void Resume ()
	{
		state = ProgressTimerState.RUNNING;
	}
	
	public void SetProgress ( float progress )
	{
		this.progress = progress;
	}
}
