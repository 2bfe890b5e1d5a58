/*
 * Swaps a character between prefab types held in MainObjectPool and chooses which skinned mesh
 * child is shown. ChangeType despawns the current object if it is pooled, or destroys it
 * otherwise. It then spawns the pool entry indexed by the new CharType at the same position and
 * rotation and carries the skin name over. A skin is applied by name. When none is set, Awake
 * picks a random mesh whose name contains "Zombie".
 */
using System;
using Assets.Enum;
using Assets.GameBase;
using Assets._syriLor.Pool;
using UnityEngine;
using System.Linq;
using Assets._SYRILOR.Pool;
using Random = UnityEngine.Random;

public class CharTransformer : MonoBehaviour
{
    public CharType CurrentType;

    public string Skin;
    public int SkinIndex { get;private set; }

    void Awake()
    {
        if (String.IsNullOrEmpty(Skin))
        {
            SetRandomSkin();
        }
        else
        {
            SetSkin(Skin);
        }
    }


    public GameObject ChangeType(CharType newType)
    {
        // A request for the current type logs an error and returns null.
        if (newType == CurrentType)
        {
            Debug.LogErrorFormat("Cannot change char type to {0} as that is already the current type", newType);
            return null;
        }
        
        return ChangeToOtherPrefab(newType);
    }


    private GameObject ChangeToOtherPrefab(CharType newType)
    {
      
        Transform trans = transform;
        string skin = Skin;

        PoolObject po = GetComponent<PoolObject>();
        if (po != null)
        {
            po.Despawn();
        }
        else
        {
            Destroy(gameObject);
        }


        MainObjectPool pool = MainObjectPool.Instance;
        // The CharType value is used directly as the pool index, so the enum values must match the
        // order of the pools.
        AbstractPool innerPool = pool.GetPool((int)newType);
        CharTransformer newObject = innerPool.Spawn<CharTransformer>(trans.position, trans.rotation);
        newObject.SetSkin(skin);

        // The new object is registered with the garbage collector only when one is set.
        if (pool.GarbageCollector != null)
        {
            pool.GarbageCollector.AddObject(newObject.GetComponent<PoolObject>());
        }

        return newObject.gameObject;
    }

    /// <summary>
    /// Every renderer, including inactive ones, is shown only if its name equals the given name.
    /// SkinIndex counts all renderers in order. If nothing matches, every mesh is hidden and
    /// SkinIndex keeps its old value. If two match, the later index wins.
    /// </summary>
    public void SetSkin(string name)
    {
        var components = GetComponentsInChildren<SkinnedMeshRenderer>(true);

        int i = 0;
        foreach (var c in components)
        {
            bool isTargetActive = c.name == name; 
            c.gameObject.SetActive(isTargetActive);

            if (isTargetActive)
            {
                SkinIndex = i;
            }
            
            i++;
        }

        Skin = name;
    }

    public void SetRandomSkin()
    {
        var components = GetComponentsInChildren<SkinnedMeshRenderer>(true);
        var any = components.Where(o => o.name.Contains("Zombie")).PickRandom();
        SetSkin(any.gameObject.name);
    }

   
}
