using Assets.Config;
using Assets.Scripts.Game;
using Newtonsoft.Json;
using SG;
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace Assets
{
    /// <summary>
    /// Holds the game data (configs from Resources/Config) and the save game. Instance creates it
    /// when there is none (a "GameManager" object kept across scene loads), so it is there in
    /// every scene; it loads the save game, or starts a new one, when it starts.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private static GameManager _instance;
        private bool _initialized;

        public static GameManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("GameManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<GameManager>();
                    _instance.Init();
                }
                return _instance;
            }
        }

        public CarConfigList CarConfig { get; private set; }
        public DriverConfigList DriverConfig { get; private set; }
        public WeaponConfigList WeaponConfig { get; private set; }
        public ChestConfigList ChestConfig { get; private set; }
        public SaveGame SaveGame { get; private set; }

        /// <summary>
        /// Where the car crashed last.
        /// </summary>
        public Vector3 CrashPoint { get; set; }

        void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }
            _instance = this;
            Init();
        }

        private void Init()
        {
            if (_initialized)
                return;
            _initialized = true;

            CarConfig = LoadConfig<CarConfigList>("Cars");
            DriverConfig = LoadConfig<DriverConfigList>("Drivers");
            WeaponConfig = LoadConfig<WeaponConfigList>("Weapons");
            ChestConfig = LoadConfig<ChestConfigList>("Chests");

            SaveGame = SaveLoadManager.Load();
            if (SaveGame == null)
            {
                ResetSaveGame();
                return;
            }
            SaveGame.AddMissingItems(CarConfig, DriverConfig, WeaponConfig);
        }

        /// <summary>
        /// Reads the JSON text asset Resources/Config/NAME (src/Resources/Config/NAME.json).
        /// </summary>
        private static T LoadConfig<T>(string name) where T : new()
        {
            var asset = Resources.Load<TextAsset>("Config/" + name);
            if (asset == null || string.IsNullOrEmpty(asset.text))
            {
                Debug.LogError("game data missing: Resources/Config/" + name);
                return new T();
            }
            return JsonConvert.DeserializeObject<T>(asset.text, SaveLoadManager.Settings);
        }

        /// <summary>
        /// Replaces the save game with a new one; the caller saves it.
        /// </summary>
        public void ResetSaveGame()
        {
            SaveGame = SG.SaveGame.CreateNew(CarConfig, DriverConfig, WeaponConfig);
        }

        /// <summary>
        /// Adds the stats to the saved totals, reports the achievements (for a signed-in player)
        /// and saves.
        /// </summary>
        public void AddStatsAndCheckAchievements(Statistics stats)
        {
            SaveGame.Statistics.AddStatistics(stats);
            if (NPBinding.GameServices.LocalUser.IsAuthenticated)
                SaveGame.ProcessAchievements(stats);
            SaveLoadManager.Save();
        }
    }
}
