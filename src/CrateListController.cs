using Assets;
using Assets.Scripts.Rewards;
using UnityEngine;

/// <summary>
/// Fills the crate list when the scene starts: one ItemPrefab row per saved crate, under the list,
/// CrateSpacer apart.
/// </summary>
public class CrateListController : MonoBehaviour
{
    public CrateListItemController ItemPrefab;
    public Vector3 CrateSpacer;

    void Start()
    {
        Vector3 spawningPosition = Vector3.zero;
        foreach (Crate crate in GameManager.Instance.SaveGame.Crates)
        {
            CrateListItemController item = Instantiate(ItemPrefab, transform);
            item.transform.localPosition = spawningPosition;
            item.Init(crate);
            spawningPosition += CrateSpacer;
        }
    }
}
