using UnityEngine;
using System.Collections;

/// <summary>
/// On click, enables or disables the player's controls as enableControls says. DelayControls
/// enables them after 0.1 s when run as a coroutine.
/// </summary>
public class ResumePlayEvent : MonoBehaviour 
{
	public RetroPlayer player;
	public bool enableControls;

	public void OnMouseUp ()
	{
		if(enableControls)
			player.EnableControls();
		else
			player.DisableControls();
	}
	
	public IEnumerator DelayControls ()
	{
		yield return new WaitForSeconds(0.1f);
		player.EnableControls ();
	}
}
