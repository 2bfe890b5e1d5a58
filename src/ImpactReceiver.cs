using System;
using UnityEngine;

/// <summary>
/// http://wiki.unity3d.com/index.php?title=RigidbodyFPSWalker
/// </summary>

public class ImpactReceiver : MonoBehaviour {

	private float mass = 3.0f; // defines the character mass
	private Vector3 impact = Vector3.zero;
	private CharacterController character;

    public bool SpawnBlood;

	// Use this for initialization
	void Start () {
		character = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
		// apply the impact force:
        if (impact.magnitude > 0.2F)
            character.Move(impact * Time.deltaTime);
        // consumes the impact energy each cycle:
        impact = Vector3.Lerp(impact, Vector3.zero, 5 * Time.deltaTime);

	}

    /// <summary>
    /// A downward direction is mirrored upward so hits never push the character into the ground;
    /// force is divided by a mass of 3, so a force of 6 adds 2 units of speed.
    /// </summary>
    public void AddImpact(Vector3 dir, float force, Vector3 source) {
        dir.Normalize();
        if (dir.y < 0) dir.y = -dir.y; // reflect down force on the ground
        impact += dir.normalized * force / mass;

        if(SpawnBlood) {
            EffectController ec = Assets.Scripts.Misc.ServiceLocator.GetEffectController();
            ec.GunHit(transform.position, source);

        }
    }
}
