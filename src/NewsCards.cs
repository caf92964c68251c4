/*
 * Shows one card at a time and advances with wraparound on each NextCard call.
 */
using UnityEngine;

public class NewsCards : MonoBehaviour 
{
	public GameObject[] cards;
	public int current;
	
	public bool randomStart = true;
	
	public void NextCard ()
	{
		current ++;
		if(current >= cards.Length) current = 0;
		
		for(int i = 0; i < cards.Length; i++)
		{
			cards[i].SetActive(i == current);
		}
	}

	private void Start () 
	{
		if(randomStart)
		{
			// The integer Range excludes its upper bound, so this picks 0 to Length-1, and
			// NextCard then moves one card past it.
			current = Random.Range(0, cards.Length);
		}
		else 
		{
			// Length wraps to 0 in NextCard, so the first card is shown.
			current = cards.Length;
		}
		
		NextCard ();
	}
}
