/*
 * Types word into a label one letter at a time. Awake clears the label, and Type starts a
 * coroutine that appends each letter, waits letterPause, and then taps.
 */
using UnityEngine;
using System.Collections;

public class LabelWriter : MonoBehaviour 
{
	public string word;
	public UILabel text;
	public float letterPause = 0.2f;
	
	public void Awake ()
	{
		text.text = string.Empty;
	}
	
	public void Type ()
	{
		StartCoroutine (TypeText());
	}
	
	private IEnumerator TypeText () 
	{
	    foreach (char letter in word.ToCharArray()) 
		{
	        text.text += letter + string.Empty;
	        yield return new WaitForSeconds (letterPause);
			
			MasterAudio.PlaySound ("Tap");
	    }
	}
}
