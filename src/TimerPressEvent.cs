/*
 * Acts on mouse press rather than release. When canPlay is set and target exists, it sends message
 * and then enables or disables player controls. DelayControls enables them after 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class TimerPressEvent : MonoBehaviour 
{
	public GameObject 	target;
	public string 		message;
	public RetroPlayer 	player;
	public bool 		enableControls;
	
	public bool 		canPlay = true;

	private void OnMouseDown ()
	{
		if(canPlay)
		{
			if ( !target ) return;
			target.SendMessage ( message );
			
			if(enableControls)
				player.EnableControls();
			else
				player.DisableControls();
		}
	}
	
	public IEnumerator DelayControls ()
	{
		yield return new WaitForSeconds(0.1f);
		player.EnableControls ();
	}
}
