/*
 * Plays visual effects at world positions through a static Instance set in Awake. Most methods
 * take a prefab from the LeanPool pool, place it and start its ParticleSystem. The trail effects
 * are parented to a transform so they move with it. TireSmoke and GravelTrail hand the particle
 * system back unplayed, leaving start and stop to the caller. ShotLine makes a fresh instance and
 * passes the drawing on to ShotLineBehaviour.
 */
using Lean;
using UnityEngine;

public class EffectController : MonoBehaviour 
{

    public GameObject BloodSplatterPrefab;
    public GameObject CoinPickupPrefab;
    public GameObject ShinyItemPrefab;
    public GameObject ExplosionPrefab;
    public GameObject SmokeTrailPrefab;
    public GameObject BloodTrailPrefab;
    public GameObject TireSmokePrefab;
    public GameObject ItemPickupPrefab;
    public GameObject DustTrailPrefab;
    public GameObject GravelTrailPrefab;
    public GameObject ShotLinePrefab;

    public static EffectController Instance;

    void Awake() {
        // The last EffectController to wake becomes the shared instance, so callers need it in the
        // scene before they use Instance.
        Instance = this;
    }

    // Use this for initialization
    void Start () {
	    
	}

    void Test() {
        this.GunHit(transform.position, transform.position + Vector3.left);
    }

    public void GunHit(Vector3 position, Vector3 source) {
        // Raises the splatter one unit and turns it to face the shot's source, so blood sprays
        // back toward the shooter.
        position += Vector3.up;
        var go = LeanPool.Spawn(BloodSplatterPrefab, position, Quaternion.identity);
        go.transform.LookAt(source);
        go.GetComponent<ParticleSystem>().Play();
    }
        
    public void CarHit(Vector3 position)
    {
        // A fixed 290 degree tilt on X, with no source direction, unlike GunHit.
        var go = LeanPool.Spawn(BloodSplatterPrefab, position+Vector3.up, Quaternion.Euler(290,0,0));
        go.GetComponent<ParticleSystem>().Play();
    }
    
    public void CoinPickup(Vector3 position)
    {
        var go = LeanPool.Spawn(CoinPickupPrefab, position, Quaternion.identity);
        go.GetComponent<ParticleSystem>().Play();
    }

    public void ShinyItem(Vector3 position)
    {
        var go = LeanPool.Spawn(ShinyItemPrefab, position, Quaternion.identity);
        go.GetComponent<ParticleSystem>().Play();
    }

    public void SmokeTrail(Transform parent)
    {
        // Spawned at the parent's position and then parented, so the smoke follows the moving
        // object.
        var go = LeanPool.Spawn(SmokeTrailPrefab, parent.position, Quaternion.identity);
        go.transform.SetParent(parent);
        go.GetComponent<ParticleSystem>().Play();
    }
    
    public void BloodTrail(Transform parent)
    {
        // Parented like SmokeTrail, but nothing here calls Play.
        var go = LeanPool.Spawn(BloodTrailPrefab, parent.position, Quaternion.identity);
        go.transform.SetParent(parent);
    }

    public void DustTrail(Vector3 position)
    {
        // Only spawns the dust prefab; no particle system is started or returned.
        LeanPool.Spawn(DustTrailPrefab, position, Quaternion.identity);
    }

    public void Explosion(Vector3 position)
    {
        var go = LeanPool.Spawn(ExplosionPrefab, position, Quaternion.identity);
        go.GetComponent<ParticleSystem>().Play();
    }

    public ParticleSystem TireSmoke(Vector3 position)
    {
        // Returned without Play so the caller can start and stop the smoke, for example while
        // tires skid.
        var go = LeanPool.Spawn(TireSmokePrefab, position, Quaternion.identity);

        return go.GetComponent<ParticleSystem>();
    }

    public ParticleSystem GravelTrail(Vector3 position)
    {
        var go = LeanPool.Spawn(GravelTrailPrefab, position, Quaternion.identity);

        return go.GetComponent<ParticleSystem>();
    }

    public void ItemPickup(Vector3 position)
    {
        var go = LeanPool.Spawn(ItemPickupPrefab, position, Quaternion.identity);
        go.GetComponent<ParticleSystem>().Play();
    }

    public void ShotLine(Vector3 start, Vector3 end, float intensity) {
        // Instantiated instead of pooled, so each shot creates a new object that is not returned
        // to LeanPool.
        var go = GameObject.Instantiate(ShotLinePrefab, start, Quaternion.identity);
        ShotLineBehaviour behaviour = go.GetComponent<ShotLineBehaviour>();
        behaviour.Shoot(start, end, intensity);
    }
}
