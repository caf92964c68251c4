/*
 * Gathers every child tagged "Dot" under the rows during Awake, then shows or hides them step by
 * step over timeFame seconds. When useDots is set it steps dot by dot, otherwise row by row. Show
 * and Hide set state, reverse the dot list and start the matching coroutine. The coroutine sets
 * state back to NONE once its pass ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dots : MonoBehaviour 
{
	public List<GameObject>	dots = new List <GameObject>();
	public GameObject[]		rows;
	
	public float		timeFame;
	public DotState		state;
	public bool			useDots = false;
	
	void Awake ()
	{
		if ( rows != null )
		{
			foreach ( GameObject row in rows )
			{
				if ( row != null )
				{
					Transform[] children = row.GetComponentsInChildren<Transform> ();
					
					foreach(Transform child in children)
					{
						if(child.gameObject.tag == "Dot")
						{
							dots.Add(child.gameObject);
							// In row mode each dot renderer is switched on, so visibility depends
							// only on whether its row is active.
							if(!useDots)
								child.gameObject.renderer.enabled = true;
						}
					}
					// A row that starts in SHOW state is deactivated here, so a later Show pass
					// reveals it row by row.
					if(!useDots && state == DotState.SHOW)
						row.SetActive(false);
				}
			}
		}
	}
	
	public void Hide ()
	{
		state = DotState.HIDE;
		dots.Reverse ();
		
		if(useDots)
			StartCoroutine ( ToggleDots () );
		else 
			StartCoroutine ( ToggleRows () );
	}
	
	public void Show ()
	{
		dots.Reverse ();
		state = DotState.SHOW;
		
		if(useDots)
			StartCoroutine ( ToggleDots () );
		else 
			StartCoroutine ( ToggleRows () );
	}

	public IEnumerator ToggleDots ()
	{
		for(int i = 0; i < dots.Count; i++)
		{
			if(state == DotState.SHOW) dots[i].renderer.enabled = true;
			else dots[i].renderer.enabled = false;
			
			// Each step waits timeFame divided by the count, so a full pass lasts about timeFame;
			// for example, 2 seconds over 8 dots gives 0.25 s per dot.
			yield return new WaitForSeconds(timeFame/dots.Count);
		}
		
		state = DotState.NONE;
	}
	
	public IEnumerator ToggleRows ()
	{
		for(int i = 0; i < rows.Length; i++)
		{
			if(state == DotState.SHOW) rows[i].SetActive(true);
			else rows[i].SetActive(false);
			
			yield return new WaitForSeconds(timeFame/rows.Length);
		}
		
		state = DotState.NONE;
	}
}
