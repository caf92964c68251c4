/*
 * Turns an enemy bot toward random angles in an endless tween loop. The tween's oncomplete calls
 * NextRandomRotation, which starts the next turn and fires the cannon once, unless firing has been
 * disabled.
 */
using UnityEngine;

public class RepairBot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		NextRandomRotation();

		Instantiate(spawnParticle, cannon.transform.position, Quaternion.identity);
	}
	
	public float minRotation;
	public float maxRotation = 360;
	private Vector3 rot;
	private float time;
	public RepairCannon cannon;
	public GameObject spawnParticle;
	
	public void NextRandomRotation() {
		rot = new Vector3(0,0, Random.Range(minRotation, maxRotation));
		// The int Random.Range(20, 50) yields 20 to 49, so each turn lasts 2.0 to 4.9 seconds and
		// starts after a 0.3 second delay.
		time = Random.Range(20, 50) * 0.1f;
		iTween.RotateTo(gameObject, iTween.Hash("x", rot.x, "y", rot.y, "z", rot.z, "time", time, "delay", 0.3f, "oncomplete", "NextRandomRotation"));
		FireCannons();
	}
	
	bool canFire = true;
	public void SetMinMaxRotation(float min, float max) {
		minRotation = min;
		maxRotation = max;
	}
	
	public void DisableCannons() {
		
		canFire = false;
	}
	
	public void EnableCannons() {
		
		canFire = true;
	}
	
	public void FireCannons() {
		if(canFire) {
			cannon.Fire();

		}
	}
	
	public void SetMaster(MasterCore master) {
		cannon.master = master;
	}
	
}
