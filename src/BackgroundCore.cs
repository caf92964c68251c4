/*
 * Moves a decorative object across the background. SetSettings must run before Start, which reads
 * the stored range to pick a random height, places the object at startX and tweens it linearly to
 * endX over rate seconds. The object is destroyed when it arrives or is clicked.
 */
using UnityEngine;

public class BackgroundCore : MonoBehaviour {
	
	float startX, endX;
	float minY, maxY;
	float rate;
	
	public void SetSettings(float startX, float endX, float minY, float maxY, float rate) {
		this.startX = startX;
		this.endX = endX;
		this.minY = minY;
		this.maxY = maxY;
		this.rate = rate;
	}
	
	// Use this for initialization
	public Material[] materials;
	public void Start () {
		float y = Random.Range(minY, maxY);
		
		transform.localPosition = new Vector3(startX, y, 0);
		transform.eulerAngles = new Vector3(-90, 0, 0);
		
		
		if(materials.Length > 0) {
			renderer.material = materials[Random.Range(0, materials.Length)];
		}
		// The same y at both ends keeps the path level, and onComplete calls Complete by name.
		iTween.MoveTo(gameObject, iTween.Hash("easeType", iTween.EaseType.linear,"x", endX, "y", y , "time",rate, "isLocal", true, "onComplete", "Complete"));
	}
	
	public void Complete() {
		Destroy(gameObject);
	}
	
	public void OnMouseDown() {
		Complete();
	}
	
}
