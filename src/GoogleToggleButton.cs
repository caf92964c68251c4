/*
 * Shows objectON while Google Play is disconnected and objectOFF while it is connected; toggle is
 * true when disconnected. Clicking plays a tap, may vibrate, and asks the connection to connect or
 * disconnect. The visuals change only when the "player_connected" or "player_disconnected" events
 * arrive. The listeners are added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System;

public class GoogleToggleButton : MonoBehaviour
{
	public EventHandler<EventArgsBool> 	ItemEvent = null;
	public GameObject objectON;
	public GameObject objectOFF;
	public Camera camera;

	private		bool  						toggle = true;

	void Awake()
	{
		ToggleOff ();
		
		Singletone<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);
		Singletone<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnPlayerDisconnected);

		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			ToggleOff ();
		else 
			ToggleOn ();
	}
	
	void OnDestroy() 
	{
		// Unsubscribing is skipped once the connection singleton reports itself destroyed.
		if(!Singletone<GooglePlayConnection>.IsDestroyed)
		{
			Singletone<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
			Singletone<GooglePlayConnection>.instance.removeEventListener("player_disconnected", OnPlayerDisconnected);
		}
	}
	
	public bool GetToggled ()
	{
		return toggle;
	}
	
	/// <summary>
	/// The passed value is replaced at once, because start sets toggle from the current connection
	/// state.
	/// </summary>
	public void SetToggled ( bool toggle )
	{
		this.toggle = toggle;
		start ();
	}
	
	/// <summary>
	/// Lowercase, so it runs only through SetToggled and not as a Unity Start message.
	/// </summary>
	void start () 
	{
		if(!camera) camera = Camera.main;
		
		ToggleOff ();
		
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			ToggleOff ();
		else 
			ToggleOn ();
	}
	
	public void ToggleOn ()
	{
		toggle = true;
		objectON.SetActive(true);
		objectOFF.SetActive(false);
	}

	public void ToggleOff ()
	{
		toggle = false;
		objectON.SetActive(false);
		objectOFF.SetActive(true);
	}
	
	public void Toggle ()
	{		
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			Singletone<GooglePlayConnection>.instance.disconnect();
		else 
			Singletone<GooglePlayConnection>.instance.connect();
	}
	
	private void OnPlayerDisconnected() 
	{
		ToggleOn ();
	}

	private void OnPlayerConnected() 
	{
		// Player data is requested before the button switches to its connected look.
		Singletone<GooglePlayManager>.instance.loadPlayer ();
		ToggleOff ();
	}
	
	public void OnMouseUp ()
	{
		MasterAudio.PlaySound ("Tap");
		
		if(Data.vibrate)
			VibrationManager.Vibrate (50);
		
		Toggle ();
	}
}
