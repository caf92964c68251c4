/*
 * On press release, sends message to target if canPlay is set and target exists.
 */
using UnityEngine;

public class NGUI_ClickSendMessage : MonoBehaviour
{
	public GameObject target;
	public string message;
	
	public bool canPlay = true;
	
	public void OnPress ( bool isDown )
	{
		if ( !isDown )
		{
			if ( canPlay )
			{
				if ( !target ) return;
				target.SendMessage ( message );
			}
		}
	}
}
