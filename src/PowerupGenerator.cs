/*
 * Each GeneratePowerup call counts a collection. For every powerup it draws two integers in [0,
 * chance) and picks that powerup on a match, so the odds are about 1 in chance; chance 4 gives
 * 1/4. A later match overwrites an earlier one, and none is used when nothing matches.
 */
using UnityEngine;

public class PowerupGenerator : MonoBehaviour 
{
	public PowerupObject[] powerups;
	public PowerupObject currentPowerup;
	public PowerupObject none;
	public int collected = 0;
	
	private void Start ()
	{
	}
	
	public void GeneratePowerup ()
	{
		bool match = false;
		collected ++;
		
		for(int n = 0; n < powerups.Length; n++)
		{
			int i = Random.Range(0, powerups[n].chance);
			int j = Random.Range(0, powerups[n].chance);
			
			if(i == j)
			{
				match = true;
				currentPowerup = powerups[n];
			}
		}
			
		if(!match)
			currentPowerup = none;
	}
	
	public PowerupType CollectPowerup ()
	{
		currentPowerup.Collect();
		return currentPowerup.type;
	}
	
	public void OnGUI ()
	{
	}
}
