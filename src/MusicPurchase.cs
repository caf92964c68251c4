/*
 * Buys sku on click while tracks are locked. Completed unlocks them, saves and reloads the Music
 * scene.
 */
using UnityEngine;

public class MusicPurchase : MonoBehaviour 
{
	public string sku;
	
	public void Completed ()
	{
		Data.tracks = true;
		Data.SpecialWrite ();
		Application.LoadLevel ("Music");		
	}
	
	public void OnMouseUp ()
	{
		if(!Data.tracks)
		{
			Singletone<AndroidInAppPurchaseManager>.instance.purchase(sku);
		}
	}
}
