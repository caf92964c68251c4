/*
 * Switches the interface to state on mouse release for non-NGUI buttons, or on any press release.
 * First it moves audio to the "Menu" playlist and reinitializes it.
 */
using UnityEngine;

public class SetInterfaceStateButton : MonoBehaviour 
{	
	public InterfaceManager interfaceManager ;
	public InterfaceState state;
	public bool isNGUI;
	
	private void Start ()
	{
		// The manager is looked up by object name once in Start.
		interfaceManager = GameObject.Find("Master Interface Manager").GetComponent<InterfaceManager>();
	}
	
	public void OnMouseUp () 
	{
		if(!isNGUI)
			CallEvent ();
	}
	
	public void OnPress ( bool isDown )
	{
		if(!isDown)
			CallEvent ();
	}
	
	public void CallEvent ()
	{
		MasterAudio.ChangePlaylistByName ("Menu", true);
		
		PlaylistController.InitializePlaylist ();
		
		// Without a manager, only the audio change happens.
		if(interfaceManager != null)
		{
			interfaceManager.SetState(state);		
		}
	}
}
