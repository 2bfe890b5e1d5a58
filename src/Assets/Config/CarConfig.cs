using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Enum;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Config
{
    /// <summary>
    /// One car (Resources/Config/Cars.json). Prefab is the car prefab the host registers under the
    /// resource path "Cars", named by the car's id.
    /// </summary>
    [Serializable]
    public class CarConfig
    {
        public const string PrefabPath = "Cars";

        public Car Id;
        public string Title;
        public int Parts;
        public int Seats;

        private GameObject _prefab;

        [JsonIgnore]
        public GameObject Prefab
        {
            get
            {
                if (_prefab == null)
                    _prefab = Resources.LoadAll<GameObject>(PrefabPath).FirstOrDefault(o => o.name == Id + "");
                return _prefab;
            }
            set { _prefab = value; }
        }
    }

    [Serializable]
    public class CarConfigList
    {
        public List<CarConfig> items = new List<CarConfig>();
    }
}
