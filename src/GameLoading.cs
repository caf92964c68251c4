/*
 * Loads the scene named by level asynchronously when LoadGame runs, and draws a bottom bar that
 * grows with load progress. If Data.tutorial is unset, a "Game" load becomes "HowToPlay", and the
 * flag is set and saved.
 */
using UnityEngine;
using System.Collections;

public class GameLoading : MonoBehaviour
{
	public Texture2D fullProgressBar;
	public GameObject[] objects;
	public string level = "Game";
	
	private AsyncOperation sync; 

	public void Start()
	{
		if(level == "Game")
		{
			if(!Data.tutorial)
			{
				level = "HowToPlay";
				Data.tutorial = true;
				Data.SpecialWrite();
			}
		}
	}
	
	public void Awake ()
	{
		if(level == "Game")
		{
			if(!Data.tutorial)
			{
				level = "HowToPlay";
				Data.tutorial = true;
				Data.SpecialWrite();
			}
		}
	}
	
	public void LoadGame ()
	{
		StartCoroutine(LoadALevel());
	}
	
	private IEnumerator LoadALevel()
	{
		sync = Application.LoadLevelAsync ( level );
		yield return sync;
	}
  
	private void OnGUI()
	{
		// The bar width is the screen width times progress (0 to 1).
		if (sync != null)
        	GUI.DrawTexture(new Rect(0, Screen.height - 3, Screen.width * sync.progress, 5), fullProgressBar);
	}
}
