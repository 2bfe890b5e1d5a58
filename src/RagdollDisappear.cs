using Assets._syriLor.Pool;
using Lean;
using UnityEngine;

/// <summary>
/// After Delay, the ragdoll turns kinematic and loses its colliders, then sinks at Speed units per
/// second once _disappearing is set.
/// </summary>
public class RagdollDisappear : MonoBehaviour
{
    private bool _disappearing = false;
    private bool _onWindscreen;
    public float Delay = 1f;
    public float Speed = 1f;
    
    void OnEnable()
    {
        _disappearing = false;
        Invoke("Disappear", Delay);
    }

    private void OnDisable()
    {
        // Cancelled so a despawned ragdoll does not freeze or go again after being reused.
        CancelInvoke();
    }


    // Update is called once per frame
    void Update()
    {
        if (_disappearing)
        {
            transform.Translate(Vector3.down * Speed * Time.deltaTime);
        }
    }


    void OnCollisionEnter(Collision coll)
    {
        Debug.Log("game " + coll.gameObject.tag);
    }

    void OnTriggerEnter(Collider coll)
    {
        Debug.Log("trig " + coll.gameObject.tag);
    }

    private void Disappear()
    {
        // It sinks for as long as it lay, then goes back to its pool.
        _disappearing = true;
        Invoke("Remove", Delay);
        var rig = GetComponentsInChildren<Rigidbody>();
        foreach (var r in rig)
        {
            r.isKinematic = true;
        }

        var col = GetComponentsInChildren<Collider>();

        foreach (var c in col)
        {
            c.enabled = false;
        }
    }

    private void Remove()
    {
        // A ragdoll of the main object pool goes back there; a thrown driver goes back to LeanPool.
        var po = GetComponent<PoolObject>();
        if (po != null)
            po.Despawn();
        else
            LeanPool.Despawn(gameObject);
    }
}
