/*
 * A serializable weapon entry holding an id and a title, plus a list wrapper that keeps the
 * entries under items.
 */
using System;
using System.Collections.Generic;
using Assets.Enum;

namespace Assets.Config
{
    /// <summary>
    /// One weapon (Resources/Config/Weapons.json).
    /// </summary>
    [Serializable]
    public class WeaponConfig
    {
        public Weapon Id;
        public string Title;
    }

    [Serializable]
    public class WeaponConfigList
    {
        public List<WeaponConfig> items = new List<WeaponConfig>();
    }
}
