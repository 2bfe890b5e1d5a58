using System;
using System.Collections.Generic;
using Assets.Enum;

namespace Assets.Config
{
    /// <summary>
    /// One driver (Resources/Config/Drivers.json); the Title is the driver's name and the
    /// "Driverz/" term of its description.
    /// </summary>
    [Serializable]
    public class DriverConfig
    {
        public Driver Id;
        public string Title;
        public int Parts;
    }

    [Serializable]
    public class DriverConfigList
    {
        public List<DriverConfig> items = new List<DriverConfig>();
    }
}
