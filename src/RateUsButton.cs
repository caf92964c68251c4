/*
 * A click opens a rate popup for rateUrl. When the popup closes, the listener is removed. If the
 * answer is "RATED" and the game was not rated before, one uber is granted, rated is set and
 * saved, and a message shows a second later.
 */
using UnityEngine;
using System.Collections;

public class RateUsButton : MonoBehaviour 
{
	private string rateUrl = "market://details?id=com.example.Core";
	
	public void OnMouseUp()
	{
		AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create("Rate Us", "Speak up! Rate the game, get an uber!", rateUrl);
		popup.addEventListener("complete", OnRatePopUpClose);
	}

	void OnRatePopUpClose (CEvent e)
	{
		(e.dispatcher as AndroidRateUsPopUp).removeEventListener("complete", OnRatePopUpClose);
		string answer = e.data.ToString();
		
		if(answer == "RATED" && !Data.rated)
		{
			StartCoroutine(Reward());
			Data.rated = true;
			Data.Ubers ++;
			Data.SpecialWrite ();
		}
	}
	
	public IEnumerator Reward ()
	{
		yield return new WaitForSeconds(1);
		AndroidNative.showMessage("Uber", "An uber was rewarded");
	}
}
