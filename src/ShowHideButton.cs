using UnityEngine;

/// <summary>
/// Activates target when state is SHOW and deactivates it for any other state. It fires on mouse
/// release for non-NGUI buttons or on any press release, and does nothing without a target.
/// </summary>
public class ShowHideButton : MonoBehaviour 
{
	public GameObject target;
	public ShowHideState state;
	public bool isNGUI;
	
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
		if(target != null)
		{
			if(state == ShowHideState.SHOW)
				target.SetActive(true);
			else 
				target.SetActive(false);
		}
	}
}
