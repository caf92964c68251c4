/*
 * Shows the current track name and skips to the next song on click. While showing is set, Update
 * refreshes the name every showTime seconds.
 */
using UnityEngine;

public class SkipTrackButton : MonoBehaviour 
{
	public UILabel text;
	
	public bool showing = false;
	public float showTime = 5;
	
	public float time;
	public float runTime;
	
	public bool isNGUI = false;
	
	public void Start ()
	{
		text.text = PlaylistController.CurrentPlaylistClip.name;
	}
	
	public void OnMouseUp ()
	{
		if(!isNGUI)
			CallEvent ();
	}
	
	public void OnPress (bool isDown)
	{
		if(!isDown)
			CallEvent ();
	}
	
	public void CallEvent ()
	{
		PlaylistController.PlayNextInstantSong ();
		text.text = PlaylistController.CurrentPlaylistClip.name;
		// The refresh interval is measured from this click.
		time 	  = Time.realtimeSinceStartup;
	}
	
	public void Update ()
	{
		if ( showing ) 
		{
			// realtimeSinceStartup keeps counting when Time.timeScale is 0, so refreshes continue
			// while the game is paused.
			runTime = Time.realtimeSinceStartup - time;
			
			if(runTime > showTime)
			{
				time = Time.realtimeSinceStartup;
				text.text = PlaylistController.CurrentPlaylistClip.name;
			}
		}
	}
}
