/*
 * On mouse release over this object, casts a ray from the camera through the cursor and pushes the
 * assigned Rigidbody with an explosion centred on the hit point.
 */
using UnityEngine;

public class TestExplosionForce : MonoBehaviour
{
    public Rigidbody rb;
    public float ExplosionForce = 1f;
    public float ExplosionRadius = 1f;
    public float UpwardsModifier = 1f;

    void OnMouseUp()
    {
        Camera cam = Camera.main;
        RaycastHit hit = new RaycastHit();
        // The ray is limited to 100 units.
        Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition).origin, cam.ScreenPointToRay(Input.mousePosition).direction, out hit, 100, -5);
        // If nothing is hit, hit keeps its defaults and the explosion is centred at the world
        // origin.
        rb.AddExplosionForce(ExplosionForce, hit.point, ExplosionRadius, UpwardsModifier);
    }

}
