/*
 * Relays two actions to the assigned player: firing its ship's cannon with Vector3.zero, and
 * raising its skip event.
 */
using UnityEngine;
using Hayate;
using uSequencer;

public class HowToManager : MonoBehaviour {


    /// <summary>
    /// Fire and Skip both dereference this, so it must be set first.
    /// </summary>
    public RetroPlayer player;

    private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

    public void Fire()
    {
        player.ship.FireCannon(Vector3.zero);
    }

    public void Skip()
    {
        player.CallSkipEvent();
    }
}
