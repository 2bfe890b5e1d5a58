/*
 * Generates GenerateAmount groups of scattered scenery in Start, each under a new empty GameObject
 * named from TitleStart, a consecutive number and TitleEnd. Pools, SpawnAreas and Amounts are
 * parallel arrays indexed by pool, so the other two need at least as many entries as Pools.
 */
using Assets._SYRILOR.Pool;
using Assets.GameBase;
using UnityEngine;

public class BuildingBlockGenerator : MonoBehaviour
{
    [Tooltip("From small to big elements, back to front (grass, trees, buildings)")]
    public RandomPool[] Pools;
    [Tooltip("Where those objects can be spawned")]
    public MeshRenderer[] SpawnAreas;
    public Vector2[] Amounts;
    public string TitleStart;
    public string TitleEnd;
    public int StartNumber;
    public int GenerateAmount = 1;

    void Start()
    {
        for (int i = 0; i < GenerateAmount; i++)
        {
            FillObjects(StartNumber++);
        }
        
    }

    void FillObjects(int no)
    {
        string noText = no.ToString();
        // Pads single digits to two characters, so 7 becomes 07 while 12 stays 12.
        if (no < 10)
        {
            noText = "0" + noText;
        }
        GameObject goEmpty = new GameObject(TitleStart + noText + TitleEnd);
        for (int i = 0; i < (Pools.Length); i++)
        {
            MeshRenderer spawnArea = SpawnAreas[i];
            RandomPool pool = Pools[i];
            Vector2 amount = Amounts[i];
            // The integer range excludes its upper bound, so an amount of (2, 5) spawns 2 to 4
            // objects.
            int rand = UnityEngine.Random.Range((int) amount.x, (int)amount.y);
            
            for (int j = 0; j < rand; j++)
            {
                Vector3 pos = spawnArea.bounds.GetRandomPosition();
                var rot = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.up);
                var go = pool.Spawn(pos, rot);
                go.gameObject.transform.SetParent(goEmpty.transform);
            }
        }

    }

}
