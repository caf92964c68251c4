/*
 * Spawns an enemy projectile of a random core type and pushes it toward the world origin.
 */
using UnityEngine;

public class RepairCannon : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		trans = transform;
	}
	
	public GameObject projectile;
	private Transform trans;
	public MasterCore master;
	
	public void Fire() {
		GameObject obj = Instantiate(projectile, transform.position, Quaternion.identity) as GameObject;
		CoreProjectile proj = obj.GetComponent<CoreProjectile>();
		proj.Initialize(master.getRandomCoreType(), master, true);
		
		proj.transform.eulerAngles = new Vector3(-90,0,0);
		// The force is the negated position times proj.force, so from (2,0,0) with force 10 it is
		// (-20,0,0).
		proj.rigidbody.AddForce(new Vector3(-trans.position.x * proj.force, -trans.position.y * proj.force, -trans.position.z * proj.force));
	}
}
