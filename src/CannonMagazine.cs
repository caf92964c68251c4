using UnityEngine;

/// <summary>
/// Holds the ship's loaded round; a new one is drawn from the level's colours whenever the last one
/// leaves.
/// </summary>
public class CannonMagazine : MonoBehaviour
{
	public MasterCore master;
	public bool roundIsReady;
	public CoreType loadedRound;

	void Update()
	{
		// Ship.Start may run before MasterCore.Start, so the first round waits for a level.
		if (!roundIsReady)
			LoadRound();
	}

	public CoreType GetLoadedRound()
	{
		return loadedRound;
	}

	public void EjectRound()
	{
		roundIsReady = false;
		LoadRound();
	}

	public void StripRound()
	{
		roundIsReady = false;
		LoadRound();
	}

	public void LoadUberRound()
	{
		loadedRound = CoreType.UBER;
		roundIsReady = true;
	}

	void LoadRound()
	{
		if (master == null || master.level == null)
			return;
		loadedRound = master.getRandomCoreType();
		roundIsReady = true;
	}
}
