/*
 * Reacts to the car hitting a prop. HitByCar runs the configured collision effect, passing the car
 * speed to the effects that take it, and then hides the prop if its collision type is a stop line.
 * Effects range from squashing or despawning to giving the prop a rigidbody and throwing it, or
 * swapping a character for a ragdoll. Despawning returns pooled objects to their pool and destroys
 * all others.
 */
using Assets._syriLor.Pool;
using Assets.Enum;
using UnityEngine;

public class CollideableProp : MonoBehaviour
{
	public enum CollisionEffectEnum
	{
		None,
		Explode,
		Move,
		Squish,
		Crash,
		Pickup,
		Ragdoll
	}

	public enum CollisionTypeEnum
	{
		Obstacle,
		Zombie,
		Wall,
		Coin,
		StopLine,
		SpeedUp,
		SpeedDown,
		Invincible,
		Jump,
		Shrink,
		Rocket
	}

	public CollisionTypeEnum CollisionType;
	public CollisionEffectEnum CollisionEffect;
	public int Size = 1;
	public float CollisionDamage = 1f;
	public bool RandomRotationAllowed = true;

	public void HitByCar (float speed)
	{
		switch (this.CollisionEffect) {
		case CollisionEffectEnum.Crash:
			Crash ();
			break;
		case CollisionEffectEnum.Explode:
			Explode (speed);
			break;
		case CollisionEffectEnum.Move:
			Move (speed);
			break;
		case CollisionEffectEnum.Squish:
			Squish ();
			break;
		case CollisionEffectEnum.Pickup:
			Pickup ();
			break;
		case CollisionEffectEnum.Ragdoll:
			Ragdoll (speed);
			break;
		default:
			break;
		}


		// Runs after the effect, so a stop line is hidden whatever effect it has.
		switch (CollisionType) {
		case CollisionTypeEnum.StopLine:
			MoveOutOfView ();
			break;
		}
	}


	
	void Ragdoll (float speed)
	{
		var charTransformer = GetComponent<CharTransformer> ();
		// ChangeType returns the new ragdoll object, and forces go to the first rigidbody found in
		// it or its children.
		var ragdoll = charTransformer.ChangeType (CharType.Ragdoll);
		//make it jump
		ragdoll.transform.Translate (Vector3.up);
		
		var rb = ragdoll.GetComponentInChildren<Rigidbody> ();
		rb.AddForce (RandomThrowForceBySpeed (speed), ForceMode.Impulse);
		
		EffectController.Instance.CarHit (rb.transform.position);
		EffectController.Instance.BloodTrail (rb.transform);
	}

	Vector3 RandomThrowForceBySpeed (float speed)
	{
		speed = Mathf.Clamp (speed * 1.5f, 10, 100);
		// for x axis, random force way to left side or right side 
		speed = 100;
		// With speed now 100, x falls in -100 to 100, y in 200 to 600 and z in 0 to 50, whatever
		// speed was passed in.
		var x = Random.Range (speed * -1, speed);
		// for y axis, random force tp upper way
		var y = Random.Range (200, 200+speed * 4);
		var z = Random.Range (0, speed / 2);

		return new Vector3 (x, y, z);
	}

	void MoveOutOfView ()
	{
		transform.gameObject.SetActive (false);
	}

	void Squish ()
	{
		var scale = transform.localScale;
		scale.y = .2f;
		transform.localScale = scale;
	}

	void Move (float speed)
	{
		EffectController.Instance.SmokeTrail (transform);

		var rb = ActivatePropRb (gameObject, Size);
		// The integer Random.Range gives x from -15 to 14, and the whole vector scales with speed;
		// for example, speed 20 doubles it to a y of 60 and a z of 20. The same vector is used as
		// torque.
		var force = new Vector3 (Random.Range (-15, 15), 30f, 10f) * (speed / 10);
		rb.AddForce (force, ForceMode.Impulse);
		rb.AddTorque (force, ForceMode.Impulse);

		EffectController.Instance.Explosion (this.transform.position);
	}

	void Explode (float speed)
	{
		EffectController.Instance.Explosion (this.transform.position);

		DespawnMyself ();
	}

	void Pickup ()
	{
		EffectController.Instance.CoinPickup (this.transform.position);

		DespawnMyself ();
	}

	void Crash ()
	{
		ActivatePropRb (gameObject, Size);
		EffectController.Instance.Explosion (this.transform.position);
	}

	private void DespawnMyself ()
	{
		// Pooled objects go back to their pool instead of being destroyed.
		var poolObject = GetComponent<PoolObject> ();
		if (poolObject != null)
			poolObject.Despawn ();
		else
			Destroy (this.gameObject);
	}

	private Rigidbody ActivatePropRb (GameObject go, int size)
	{
		var rb = go.GetComponent<Rigidbody> ();
		// An existing rigidbody is returned as is, without touching mass, drag or the trigger
		// flag.
		if (rb != null)
			return rb;
		// Clearing isTrigger lets the new rigidbody collide physically. This needs a BoxCollider
		// on the object, or it throws.
		go.GetComponent<BoxCollider> ().isTrigger = false;

		var newRb = go.AddComponent<Rigidbody> ();
		// Mass grows with the size class; for example, size 3 gives 60.
		newRb.mass = 20 * size;
		newRb.drag = 1;
		return newRb;
	}
}
