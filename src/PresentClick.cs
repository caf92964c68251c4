/*
 * On click, grants 75 skips, 45 freezes and 15 ubers, sets both present flags, saves and hides the
 * present.
 */
using UnityEngine;

public class PresentClick : MonoBehaviour 
{
	public GameObject presentObject;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	public void OnMouseUp ()
	{
		Data.Skips   += 75;
		Data.Freezes += 45;
		Data.Ubers 	 += 15;
		
		Data.present  = true;
		Data.present2 = true;
		
		Data.SpecialWrite ();
		presentObject.SetActive (false);
	}
}
