/*
 * An abstract MonoBehaviour base that has no members of its own.
 */
namespace Assets.Upgrades
{
    using UnityEngine;

    public abstract class UpgradeCategoryBase : MonoBehaviour
    {

    }
}
