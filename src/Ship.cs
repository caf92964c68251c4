/*
 * Fires the loaded round toward a world point and then blocks further shots for delay seconds.
 * Update recalculates canFire each frame from the last fire time and enabledFiring, and shows
 * canFireObject only when a shot is allowed.
 */
using UnityEngine;

public class Ship : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		canFireObject.renderer.enabled = false;
		
		magazine.master = master;
	}

	public void Reset() {

	}

	public CannonMagazine magazine;
	public GameObject projectile;
	
	float fireTime;
	public float delay = 0.5f;
	public bool enabledFiring = true;
	public bool canFire = true;
	public GameObject canFireObject;
	public MasterCore master;	

	public Camera gameCamera;
	public Vector3 firePosition;
	public float speed = 8;
	

	public void FireCannon(Vector3 pos) {	
		
		// A shot needs both the cooldown flag set by Update and a ready round in the magazine.
		if(canFire && magazine.roundIsReady){
			DisableFiring();
			
			master.Fired();
			canFire = false;
			
			firePosition = pos;
			
			GameObject obj = Instantiate(projectile, transform.position, Quaternion.identity) as GameObject;
			CoreProjectile proj = obj.GetComponent<CoreProjectile>();
			
			proj.Initialize(magazine.GetLoadedRound(), master, false);
			proj.transform.eulerAngles = new Vector3(-90,0,0);
			
			
			
			// x and y are normalised by the full distance and scaled by speed, while z uses the
			// negated ship position. For a ship at the origin aiming at (3,4,0), val is 0.2, direX
			// is 4.8 and direY is 6.4.
			float val = 1/Vector3.Distance(transform.position, pos);
			float direX = -(transform.position.x - pos.x) * val * speed;
			float direY = -(transform.position.y - pos.y) * val * speed;
			
			proj.rigidbody.AddForce(new Vector3( direX * proj.force, direY * proj.force, -transform.position.z * proj.force ));
			
			
			// The round is ejected only after the projectile has taken the loaded round.
			magazine.EjectRound();
			
			fireTime = Time.time;
		}
	}

	public void SkipShot() {

		magazine.StripRound();
	}

	public void LoadUberRound(){
		magazine.LoadUberRound();
	}
	
	public void DisableFiring() { 
		if(enabledFiring) { 
			
			enabledFiring = false;
		}
	}
	
	public void EnableFiring() {

		if(!enabledFiring) {
			enabledFiring = true;
		}
	}
	
	public void Update() {
		if(enabledFiring) { 
			
			
			// With delay 0.5, a shot at t=10 keeps firing blocked until just after t=10.5.
			if(Time.time > fireTime + delay) {
				canFireObject.renderer.enabled = canFire = true;
			} else {
				canFireObject.renderer.enabled = canFire = false;
			}
		} else {
			canFireObject.renderer.enabled = canFire = false;
		}
	}
}
