/*
 * A store item button. A click plays a sound, starts TogglePress and asks the purchase manager to
 * buy sku. TogglePress blocks Toggle for 0.4 s and then shows the off state. SetToggled stores a
 * value and applies it through start.
 */
using UnityEngine;
using System.Collections;

public class PurchaseItem : MonoBehaviour 
{
	public GameObject objectON;
	public GameObject objectOFF;
	public string	  sku;
	
	public  bool		canPurchase = true;
	private		bool  toggle = true;
	
	public bool GetToggled ()
	{
		return toggle;
	}
	
	public void SetToggled ( bool toggle )
	{
		this.toggle = toggle;
		start ();
	}
	
	void start () 
	{
		if(toggle)
			ToggleOn ();
		else
			ToggleOff ();
	}
	
	public void ToggleOn ()
	{
		toggle = true;
		objectON.SetActive(true);
		objectOFF.SetActive(false);
	}
	
	public IEnumerator TogglePress ()
	{
		// While canPurchase is false, Toggle does nothing.
		canPurchase = false;
		yield return new WaitForSeconds(0.4F);
		ToggleOff ();
		canPurchase = true;
	}

	public void ToggleOff ()
	{
		toggle = false;
		objectON.SetActive(false);
		objectOFF.SetActive(true);
	}
	
	public void Toggle ()
	{
		if(canPurchase)
		{
			if(toggle)
				ToggleOff ();
			else
				ToggleOn ();
		}
	}
	
	public void OnMouseUp ()
	{
		MasterAudio.PlaySound ("Store Item Select Noise");
		StartCoroutine(TogglePress ());
		Singletone<AndroidInAppPurchaseManager>.instance.purchase(sku);
	}
}
