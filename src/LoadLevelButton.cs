/*
 * On click, stops the looping uber sound and saves options. It then loads the scene named level,
 * or the scene at index when level is empty.
 */
using UnityEngine;

public class LoadLevelButton : MonoBehaviour 
{
	public string level;
	public int index = 0;
	
	public void CallEvent ()
	{
		MasterAudio.StopAllOfSound ("Uber 1 Sec Loop");
		Data.WriteOptions ();
		
		if(level.Equals(string.Empty))
			Application.LoadLevel(index);
		else 
			Application.LoadLevel(level);
	}
	
	public void OnMouseUp ()
	{
		CallEvent ();
	}
}
