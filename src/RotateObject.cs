using UnityEngine;

public class RotateObject : MonoBehaviour {
	public Vector3 direction = new Vector3(1,1,1);
	public float speed = 1;
	
	void Update () {
		transform.Rotate(direction, speed * Time.deltaTime);
	}
} 
