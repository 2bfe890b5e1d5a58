/*
 * Raises OnCarEnteredSection when an object tagged Car collides with this section, and Init
 * scatters zero to four pooled zombies at random points of the section mesh.
 */
using Assets.GameBase;
using Lean;
using UnityEngine;

public class RoadSectionBehavior : MonoBehaviour
{
    public GameObject ZombiePrefab;
    public float Length = 10f;

    public delegate void CarEnteredSection();

    public event CarEnteredSection OnCarEnteredSection;

    void OnCollisionEnter(Collision collision)
    {
        if (!collision.collider.CompareTag("Car"))
            return;
        if (OnCarEnteredSection != null)
            OnCarEnteredSection.Invoke();
    }

    public void Init()
    {
        Clear();

        int zombieAmount = Random.Range(0, 5);
        var bounds = this.GetComponent<MeshFilter>().mesh.bounds;
        for (int i = 0; i < zombieAmount; i++)
        {
            var randPos = bounds.GetRandomPosition();
            // Mesh bounds are in local space, so the transform position is added; rotation and
            // scale are ignored, and zombies start one unit up.
            var pos = transform.position + randPos + Vector3.up;
            LeanPool.Spawn(ZombiePrefab, pos, Quaternion.identity);
        }
    }

    void Clear()
    {
        
    }
}
