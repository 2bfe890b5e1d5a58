using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using SG;
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// Writes and reads the save game as JSON in Application.persistentDataPath. Private setters
    /// (Crate) are written and read; engine objects are left out.
    /// </summary>
    public static class SaveLoadManager
    {
        private const string FileName = "savegame.json";

        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new SaveGameContractResolver(),
            Converters = { new StringEnumConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented
        };

        public static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(GameManager.Instance.SaveGame, Settings));
        }

        /// <summary>
        /// The saved game, or null when there is none.
        /// </summary>
        public static SaveGame Load()
        {
            if (!File.Exists(FilePath))
                return null;
            return JsonConvert.DeserializeObject<SaveGame>(File.ReadAllText(FilePath), Settings);
        }

        private class SaveGameContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                if (typeof(UnityEngine.Object).IsAssignableFrom(property.PropertyType))
                {
                    property.Ignored = true;
                    return property;
                }
                var info = member as PropertyInfo;
                if (!property.Writable && info != null && info.GetSetMethod(true) != null)
                    property.Writable = true;
                return property;
            }

            /// <summary>
            /// A class without a parameterless constructor (Crate) is created blank and filled from
            /// the file, so its constructor's side effects do not run on a load.
            /// </summary>
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (contract.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
                {
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                return contract;
            }
        }
    }
}
