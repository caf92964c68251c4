/*
 * Each click advances to the next card and shows only that card. After the change it raises
 * ItemEvent if a handler is attached.
 */
using UnityEngine;
using System;

public class ExtrasCardButton : MonoBehaviour 
{	
	public EventHandler<EventArgs> ItemEvent = null;
	public GameObject[] cards;
	public int index;
	
	public void Start ()
	{
		for(int i = 0; i < cards.Length; i++)
			cards[i].SetActive(i == index);
	}
	
	public void OnMouseUp ()
	{
		index++;
		// Past the last card the index wraps to 0; with 3 cards, 2 becomes 0.
		if(index >= cards.Length) index = 0;
		for(int i = 0; i < cards.Length; i++)
			cards[i].SetActive(i == index);
		
		if(ItemEvent != null)
			ItemEvent(this, new EventArgs());
	}
}
