using UnityEngine;

/// <summary>
/// Holds the ship's loaded round; a new one is drawn from the level's colours whenever the last one
/// leaves.
/// </summary>
public class CannonMagazine : MonoBehaviour
{
	public MasterCore master;
	public MagazineState state = MagazineState.IDLE;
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
		state = MagazineState.EJECTING;
		roundIsReady = false;
		LoadRound();
	}

	public void StripRound()
	{
		state = MagazineState.STRINGING;
		roundIsReady = false;
		LoadRound();
	}

	public void LoadUberRound()
	{
		loadedRound = CoreType.UBER;
		roundIsReady = true;
		state = MagazineState.IDLE;
	}

	void LoadRound()
	{
		state = MagazineState.LOADING;
		if (master == null || master.level == null)
			return;
		loadedRound = master.getRandomCoreType();
		roundIsReady = true;
		state = MagazineState.IDLE;
	}
}
