using UnityEngine;

/// <summary>
/// A fired core: flies on its rigidbody and joins the board where it touches a visible core.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class CoreProjectile : MonoBehaviour
{
	public float force = 60;
	public CoreType type;
	public MasterCore master;
	public bool isEnemy;

	bool done;
	float boardRadius;

	public void Initialize(CoreType type, MasterCore master, bool isEnemy)
	{
		this.type = type;
		this.master = master;
		this.isEnemy = isEnemy;
		if ((int)type < master.materials.Length && renderer != null)
			renderer.material = master.materials[(int)type];
		// The board ends at the core farthest from the centre.
		foreach (Core c in master.cores) {
			boardRadius = Mathf.Max(boardRadius, Vector3.Distance(c.transform.position, master.center.transform.position));
		}
	}

	void FixedUpdate()
	{
		// A shot moving away from the centre beyond the farthest core has missed the board.
		Vector3 offset = transform.position - master.center.transform.position;
		if (!done && offset.magnitude > boardRadius && Vector3.Dot(rigidbody.velocity, offset) > 0) {
			if (!isEnemy) {
				master.player.ship.EnableFiring();
				master.ResetMultiplier();
			}
			Finish();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (done)
			return;
		Core core = other.GetComponent<Core>();
		if (core != null) {
			if (!core.visible)
				return;
			Finish();
			if (isEnemy)
				core.SpawnClosestOpen(type, transform.position, false, true);
			else if (master.player.enabledControls)	// once the game has ended a shot changes nothing
				core.Hit(type, transform.position);
			return;
		}
		// A player shot meeting a bot's shot takes both out.
		CoreProjectile shot = other.GetComponent<CoreProjectile>();
		if (shot != null && !isEnemy && shot.isEnemy && !shot.done) {
			shot.Finish();
			Finish();
			master.Denied();
			master.player.ship.EnableFiring();
		}
	}

	public void Finish()
	{
		done = true;
		Destroy(gameObject);
	}
}
