using UnityEngine;

public class RotateSnapObject : MonoBehaviour {
	public bool snapping;
	public Vector3 direction = new Vector3(1,1,1);
	public float speed = 1;
	public int snapAngle = 15;
	public Vector3 snappingRotation = new Vector3(0, 0, 0);
	
	void Update () {
		if(!snapping) {
			transform.Rotate(direction, speed * Time.deltaTime);
		} else {
			// Rotation accumulates unsnapped, and only the applied angle is floored to multiples
			// of snapAngle; for example, 37 with a step of 15 shows 30.
			snappingRotation += direction * (speed * Time.deltaTime);
			float xRot = (int)(snappingRotation.x/snapAngle) * snapAngle;
			float yRot = (int)(snappingRotation.y/snapAngle) * snapAngle;
			float zRot = (int)(snappingRotation.z/snapAngle) * snapAngle;
			
			transform.eulerAngles = new Vector3( xRot, yRot, zRot);
		}
		
	}
} 
