/*
 * At Start, snapshots the world position and rotation of every active transform under CharToReset.
 * On despawn, or when Reset is ticked, it zeroes rigidbody motion and puts those poses back. Poses
 * are matched by child order, so the hierarchy must keep the same transforms between the snapshot
 * and the restore.
 */
using UnityEngine;

public class LeanPooledObject : MonoBehaviour
{
    //reset of ragdoll is a performance hog, lets disable if not needed
    public UnityEngine.GameObject CharToReset;
    /// <summary>
    /// This is a one-shot trigger: Update clears it and restores once.
    /// </summary>
    public bool Reset;
    private TransformStruct[] _originalTransforms;

    protected virtual void OnDespawn()
    {
        RestorePositions();
    }

    void Start()
    {
        Debug.LogFormat("Start pooled object");
        // Start runs once per object, not once per spawn, so the snapshot is the pose at first
        // activation.
        RememberPositions();
    }

    void Update()
    {
        if (Reset)
        {
            Reset = false;
            RestorePositions();
        }
    }

    public void RememberPositions()
    {
        // By default this includes CharToReset itself and skips inactive children.
        var trans = CharToReset.GetComponentsInChildren<UnityEngine.Transform>();
        _originalTransforms = new TransformStruct[trans.Length];

        for (int i = 0; i < trans.Length; i++)
        {
            _originalTransforms[i] = new TransformStruct { position = trans[i].position, rotation = trans[i].rotation };
        }

        Debug.LogFormat("Remembered {0} original transforms", _originalTransforms.Length);
    }

    public void RestorePositions()
    {
        var rigidBodies = CharToReset.GetComponentsInChildren<UnityEngine.Rigidbody>();

        // Motion is cleared first so the bodies do not carry velocity into the restored pose.
        foreach (var r in rigidBodies)
        {
            r.velocity = Vector3.zero;
            r.angularVelocity = Vector3.zero;
        }

        var trans = CharToReset.GetComponentsInChildren<UnityEngine.Transform>();

        // A changed transform count skips the restore entirely, because the order-based matching
        // would be invalid.
        if (_originalTransforms.Length != trans.Length)
        {
            Debug.LogWarningFormat("Cannot reset lean pooled ragdoll - number of transforms has changed (prev: {0}, now: {1})", _originalTransforms.Length, trans.Length);
            return;
        }

        for (int i = 0; i < trans.Length; i++)
        {
            trans[i].position = _originalTransforms[i].position;
            trans[i].rotation = _originalTransforms[i].rotation;
        }
    }

    private struct TransformStruct
    {
        public Vector3 position;
        public Quaternion rotation;
    }
}
