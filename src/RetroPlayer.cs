/*
 * Turns touch input, or mouse and keys in the editor and web player, into rotation of the player
 * rig around the core and into shots from the ship. A drag sets a velocity that friction shrinks
 * every frame. A quick, short tap above the bottom margin raycasts from the camera and fires at
 * that point unless the ray hits an object tagged BadTouch. Reset caches the core's screen
 * position, which drags are measured against.
 */
using UnityEngine;

public class RetroPlayer : MonoBehaviour {

	public float velocity;
	public MasterCore master;
	public Ship ship;

	public Camera gameCamera;
	public float tapTime;
	public Vector2 oldMousePosition;

	public Vector3 beginTapPosition;
	public float touchDistance;

	public float angle;
	public float rotationSpeed = 1.0f;
	public float touchSpeed = 0.1f;
	public float friction = .99f;
	
	private Vector2 corePos;

	public bool canFire;
	public float min,max,maxDis;
	public bool enabledControls = true;
	public Camera interfaceCamera;

	
	public int direction = 1;
	
	// Use this for initialization
	void Start () {
		Reset();
		
		// Screen y counts up from the bottom. On a 1000 px tall screen min is 150, so taps in the
		// bottom 150 px never fire, and maxDis is 40 px of allowed drift.
		min = Screen.height * 0.15f;
		max = Screen.height- min;
		maxDis = Screen.height * 0.04f;
	}
	
	public void Reset() {
		Vector3 pos = gameCamera.WorldToScreenPoint(master.center.transform.position);
		
		corePos = new Vector2(pos.x, pos.y);
		ship.Reset();
	}
	
	/// <summary>
	/// Signed angle in degrees from v1 to v2 about the axis n, computed as atan2 of the triple
	/// product over the dot product. From (1,0,0) to (0,1,0) about (0,0,1) it gives 90, and the
	/// reverse gives -90.
	/// </summary>
	public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
	{
		return Mathf.Atan2(
			Vector3.Dot(n, Vector3.Cross(v1,v2)),
			Vector3.Dot(v1,v2))* Mathf.Rad2Deg;
	}
	
	public void DisableControls() {
		
		enabledControls = false;
		ship.DisableFiring();
	}
	
	public void EnableControls() {
		
		enabledControls = true;
		ship.EnableFiring();
	}
	
	void Update() {
		if(enabledControls) {
			if(Input.touchCount > 0) {
				
				Vector2 pos =  Input.GetTouch(0).position;
				
				if(Input.GetTouch(0).phase == TouchPhase.Began) {
					OnPointerDown(pos);
					
				} else if(Input.GetTouch(0).phase == TouchPhase.Moved) {
					OnPointerMoved(pos, Input.GetTouch(0).deltaPosition);
				} else if(Input.GetTouch(0).phase == TouchPhase.Ended) {
					OnPointerUp(pos, Input.GetTouch(0).tapCount);
				}
				
			}else if(Application.isWebPlayer || Application.isEditor) {
				
				Vector2 pos =  new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				
				if(Input.GetMouseButtonDown(0)) {
					OnPointerDown(pos);
				} else if(Input.GetMouseButton(0)){
					// The delta comes from the previous frame's mouse position, which is stored
					// below on every frame.
					OnPointerMoved(pos, pos - oldMousePosition);
				} else if(Input.GetMouseButtonUp(0)) {
					OnPointerUp(pos, 1);
				}
				
				oldMousePosition = pos;
				
				// Holding A or D sets the velocity outright on each frame it is held, replacing
				// any drag velocity.
				if(Input.GetKey(KeyCode.A)) {
					velocity = -rotationSpeed;
				}
				
				if(Input.GetKey(KeyCode.D)) {
					velocity = rotationSpeed;
				}
				
				if(Input.GetKeyUp(KeyCode.Space)) {
					if(canFire) {
						
						ship.FireCannon(Vector3.zero);
					}
				}
			}
		}
		
		// Velocity decays once per frame, not per second. With friction 0.99 it falls to about 37%
		// after 100 frames.
		if(velocity!=0) {
			transform.RotateAround(Vector3.forward, velocity * Time.deltaTime);
			velocity*=friction;
		}

	}

	public void CallUberEvent(){
		
		master.botManager.DisableCannons();
		ship.LoadUberRound();
	}

	public void CallSkipEvent()
	{

		ship.SkipShot();
	}
	
	public void OnPointerDown(Vector2 pointer){
		
		tapTime = Time.time;
		
		beginTapPosition = new Vector3(pointer.x, pointer.y, 10);
	}
	
	public void OnPointerMoved(Vector2 pointer, Vector2 delta){
		
		Vector3 begPos = gameCamera.ScreenToWorldPoint( new Vector3(beginTapPosition.x, beginTapPosition.y, 10) );
		Vector3 endPos = gameCamera.ScreenToWorldPoint( new Vector3(pointer.x, pointer.y, 10) );
		
		
		touchDistance = Vector3.Distance(begPos, endPos);
		
		// Input counts as a drag only after 0.2 s or more than 0.05 world units of movement, so
		// quick small taps do not rotate the rig.
		if(Time.time - tapTime > 0.2f || touchDistance > 0.05f){
			
			// angle is in radians between -pi and pi, and it is negative when the pointer is above
			// the core. Because it also scales the velocity, the same horizontal drag spins the
			// rig one way above the core and the other way below it, and faster the farther round
			// the pointer is.
			angle = Mathf.Atan2(corePos.y - pointer.y, corePos.x - pointer.x);
			
			if( angle < 0 ) { 
				direction = -1;
			} else {
				direction = 1;
			}
			velocity = -delta.x * ( Time.deltaTime * touchSpeed) * angle;	
			
		}
	}
	
	
	public void OnPointerUp(Vector2 pointer, int count) {
		// Unlike in OnPointerMoved, the distance here is in screen pixels, matching the scale of
		// maxDis.
		Vector3 begPos = new Vector3(beginTapPosition.x, beginTapPosition.y, 10);
		Vector3 endPos = new Vector3(pointer.x, pointer.y, 10);
		touchDistance = Vector3.Distance(begPos, endPos);
		
		
		
		if(count == 1 && Time.time - tapTime < 0.2f && touchDistance < maxDis && pointer.y > min) { // Fire
			
			RaycastHit hit;
			
			
			Ray ray = gameCamera.ScreenPointToRay(new Vector3(pointer.x, pointer.y, 10));
			
			
			Debug.DrawRay(ray.origin, ray.direction * 100f, Color.red, 20.0f);
			
			
			if ( Physics.Raycast(ray.origin, ray.direction, out hit)) {
				
				
				// An object tagged BadTouch blocks the shot, and a ray that hits nothing does not
				// fire either.
				if(!hit.collider.gameObject.CompareTag("BadTouch")){
					
					ship.FireCannon(gameCamera.ScreenToWorldPoint( new Vector3(pointer.x, pointer.y, 10) ));
					
					
				}
			}
			
			
		}
	}
}
