/*
 * Breaks a fence once, on the first trigger contact. It picks a center or side damage mesh from
 * where the other object's x lies relative to the collider's right edge, then spawns a pooled
 * damage effect at that object.
 */
using Lean;
using UnityEngine;

public class BreakableFenceBehavior : MonoBehaviour
{
	public Mesh CenterDamage;
	public Mesh SideDamage;
	public ParticleSystem DamageEffect;
	private MeshFilter _filter;
	private float _extends;
	private bool _damaged;

	void Awake ()
	{
		_filter = GetComponent<MeshFilter> ();
		_extends = GetComponent<BoxCollider> ().bounds.extents.x;
	}

	void OnDrawGizmos ()
	{
		Gizmos.DrawSphere (this.transform.position, .5f);
	}

	void OnTriggerEnter (Collider collider)
	{
		// Later contacts are ignored, so the mesh and the mirroring are applied only once.
		if (_damaged)
			return;

		_damaged = true;

		float collisionPosX = collider.transform.position.x;
		// The reference point is the fence position shifted by the collider's half-width; for
		// example, position 0 with extent 2 gives 2.
		float obstaclePosX = this.transform.position.x + _extends;

		float distance = collisionPosX - obstaclePosX;
		var damagePos = 99;
		// Within 1 unit is a center hit (0), further right is 2 and further left is 1.
		if (Mathf.Abs (distance) <= 1) {
			damagePos = 0;
		} else if (distance > 0) {
			damagePos = 2;
		} else if (distance < 0) {
			damagePos = 1;
		}

		ApplyDamage (damagePos);

		LeanPool.Spawn (DamageEffect, collider.gameObject.transform.position, Quaternion.identity);
	}

	void ApplyDamage (int pos)
	{
		_filter.mesh = pos == 0 ? CenterDamage : SideDamage;

		// A left hit reuses the side mesh, mirrored by turning 180 degrees and shifting by the
		// full width to stay in place.
		if (pos == 1) {
			transform.Rotate (new Vector3 (0, 180));
			transform.transform.position += new Vector3 (_extends * 2, 0);
		}
	}
}
