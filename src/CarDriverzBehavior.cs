/*
 * Spawns, shows, hides and throws pooled driver characters around a car. Awake stores spawn-point
 * offsets relative to the car. SetDriverz must run before ShowDriverz or ThrowDriverz, because it
 * supplies the skin ids, the weapon ids and the driver count. ShowDriverz makes up to that many
 * drivers jump out to the spawn points. HideDriverz makes them jump back, and RemoveDriverz
 * despawns them 0.8 s later. ThrowDriverz, after a delay, spawns ragdoll drivers 0.2 s apart with
 * an impulse and posts a male or female flying event for each one.
 */
using System.Collections;
using System.Linq;
using Assets;
using Assets.Config;
using Assets.Scripts.Misc;
using Lean;
using UnityEngine;
using Random = UnityEngine.Random;

public class CarDriverzBehavior : MonoBehaviour
{
    /// <summary>
    /// Parent whose SpawnPointBehaviour children mark the drivers' jump targets; it is destroyed in
    /// Awake.
    /// </summary>
    public GameObject SpawnPointsRoot;
    /// <summary>
    /// Offsets from the car position at Awake, one per marker.
    /// </summary>
    private Vector3[] _spawnPoints;
    /// <summary>
    /// Refreshed to the car's position on each spawn or throw; HideDriverz jumps drivers back to
    /// this stored point, not to the current position.
    /// </summary>
    private Vector3 _carCenter;
    /// <summary>
    /// Driver objects by index; ThrowDriverz overwrites slots with ragdolls and RemoveDriverz nulls
    /// them.
    /// </summary>
    private GameObject[] _driverz;
    private string[] _driverIds;
    /// <summary>
    /// Guards ShowDriverz and HideDriverz against running twice in a row.
    /// </summary>
    private bool _driverzVisible;
    private int _driverCount;
    private string[] _weaponsIds;

    void Awake()
    {
        // Taken before SpawnPointsInit, since the offsets are computed against it.
        _carCenter = transform.position;

        SpawnPointsInit();
    }
    private void SpawnPointsInit()
    {
        // Only the positions are kept, relative to the car, as SpawnDriver adds the car position.
        // The marker root is destroyed right after, so this can only run once, from Awake.
        var positions = SpawnPointsRoot.GetComponentsInChildren<SpawnPointBehaviour>();
        _spawnPoints = new Vector3 [positions.Length];

        for (int i = 0; i < positions.Length; i++)
            _spawnPoints[i] = positions[i].transform.position - _carCenter;

        Destroy(SpawnPointsRoot.gameObject);

        // SetDriverz later replaces this array with one sized to the driver count.
        _driverz = new GameObject[_spawnPoints.Length];
    }

    /// <summary>
    /// With waiting set, every driver uses the waiting prefab; otherwise slot 0 gets the searcher
    /// and the rest get the attack prefab. With 3 ids, 4 spawn points and waiting false: slot 0 is
    /// the searcher, slots 1–2 are attackers, and the loop stops at index 3.
    /// </summary>
    public void ShowDriverz(bool waiting)
    {
        if (_driverzVisible)
            return;

        // Drivers still jumping back from HideDriverz go now, so the delayed removal does not take
        // the new set.
        if (IsInvoking("RemoveDriverz"))
        {
            CancelInvoke("RemoveDriverz");
            RemoveDriverz();
        }

        PrefabList prefabList = ServiceLocator.GetPrefabList();

        GameObject prefab;
        int index = 0;
        foreach (var spawnPoint in _spawnPoints)
        {
            if (waiting)
                prefab = prefabList.CharWaitingDriver;
            else
            {
                prefab = prefabList.CharAttackDriver;
                if (index == 0)
                    prefab = prefabList.CharSearchDriver; // 0=searcher
            }

            _driverz [index] = SpawnDriver(spawnPoint, prefab, index);

            index++;
            // Extra spawn points stay unused; with fewer spawn points than drivers, the loop ends
            // at the spawn-point count instead.
            if (index >= _driverCount)
                break;
        }
        _driverzVisible = true;
    }

    public void ThrowDriverz(float force = 500, float delay = 1)
    {
        // Runs as a coroutine so the delay and the 0.2 s staggering do not block the caller.
        StartCoroutine(_throwDriverz(force, delay));
    }

    /// <summary>
    /// Throws all _driverCount drivers whether or not they are shown. With 4 drivers and delay 1,
    /// the last one leaves 1.6 s after the call.
    /// </summary>
    IEnumerator _throwDriverz(float force=500, float delay=1)
    {
        yield return new WaitForSeconds(delay);

        var prefab = ServiceLocator.GetPrefabList().CharRagdollDriver;
        int index=0;
        while (index < _driverCount)
        {
            var id = _driverIds[index];
            _driverz [index] = ThrowDriver(id, prefab, force);
            var female = id.Contains("Female");
            Events.Post(this, female ? EventEnum.DriverFlyingFemale : EventEnum.DriverFlyingMale);
            yield return new WaitForSeconds(0.2f);

            index++;
        }
    }


    public void HideDriverz()
    {
        if (!_driverzVisible)
            return;

        var i = 0;
        foreach (var driver in _driverz)
        {
            // Slots past the last spawn point stay empty.
            if (driver == null)
                break;
            driver.GetComponent<JumpBehaviour>().Jump(_carCenter);
            i++;
            if (i >= _driverCount)
                break;
        }

        // The 0.8 s gives the jump back time to play; an earlier ShowDriverz cancels this and
        // removes the drivers at once.
        Invoke("RemoveDriverz",0.8f);

        _driverzVisible = false;
    }

    /// <summary>
    /// Returns every slot to LeanPool and clears it, so later shows and hides find empty slots.
    /// </summary>
    private void RemoveDriverz()
    {
        var i = 0;
        foreach (var driver in _driverz)
        {
            LeanPool.Despawn(driver);
            _driverz[i] = null;
            i++;
        }
    }

    private GameObject ThrowDriver(string id, GameObject prefab, float force)
    {
        _carCenter = transform.position;
        var driverObj = LeanPool.Spawn(prefab, _carCenter, Quaternion.identity);

        var transformer = driverObj.GetComponent<CharTransformer>();
        transformer.SetSkin(id);

        var rb = driverObj.GetComponentInChildren<Rigidbody>();

        EffectController.Instance.BloodTrail(rb.transform);

        // The integer overload gives -100 to 99. With force 500 the impulse is (rnd, 250, 500):
        // mostly forward and up.
        var rnd = Random.Range(-100, 100);
        rb.AddForce(new Vector3(rnd, force / 2, force), ForceMode.Impulse);

        return driverObj;
    }

    /// <summary>
    /// Turns the stored offset back into a world point, spawns the driver at the car centre facing
    /// that point, and lets JumpBehaviour carry it out there.
    /// </summary>
    private GameObject SpawnDriver(Vector3 spawnPos, GameObject prefab, int index)
    {
        _carCenter = transform.position;
        spawnPos = spawnPos + _carCenter;
        GameObject driverObj = LeanPool.Spawn(prefab, _carCenter, Quaternion.identity);
        driverObj.transform.rotation = Quaternion.LookRotation(spawnPos - _carCenter);
        driverObj.GetComponent<JumpBehaviour>().Jump(spawnPos);

        // set skin
        string driverSkin = _driverIds[index];
        CharTransformer charTransformer = driverObj.GetComponent<CharTransformer>();
        charTransformer.SetSkin(driverSkin);

        // Id + "" turns the config id into a string to compare with the skin id; with no match,
        // the object keeps its spawned name.
        DriverConfig driverConfig = GameManager.Instance.DriverConfig.items.FirstOrDefault(o => o.Id + "" == driverSkin);
        if (driverConfig != null)
            driverObj.name = driverConfig.Title;

        //assign weapon
        int weaponIdIndex = index;
        if (weaponIdIndex >= _weaponsIds.Length)
            weaponIdIndex = 0;
        // With no weapon ids, StartWeapon is left untouched.
        if (_weaponsIds.Length > 0)
        {
            string weaponId = _weaponsIds[weaponIdIndex];

            AttackDriverController attackDriverController = driverObj.GetComponent<AttackDriverController>();
            if (attackDriverController != null)
                attackDriverController.StartWeapon = weaponId;
        }

        return driverObj;
    }

    /// <summary>
    /// Sets the driver count from ids.length and allocates a fresh _driverz array; weaponIds may be
    /// shorter or empty.
    /// </summary>
    internal void SetDriverz(string[] ids, string[] weaponIds)
    {
        _driverIds = ids;
        _driverCount = ids.Length;
        _driverz = new GameObject [_driverCount];
        _weaponsIds = weaponIds;
    }

    /// <summary>
    /// Returns the live array, so callers see slots change as drivers spawn, are thrown or are
    /// removed.
    /// </summary>
    public GameObject[] GetDriverz()
    {
        return _driverz;
    }
}
