/*
 * Spawns the roadside scenery for one road block per AddBlock call: a building, a ground piece and
 * an environment object from the active theme's pools. All three are handed to the distance
 * garbage collector before the spawn position moves one BlockDistance forward. When random
 * swapping is on, a block countdown switches to a random theme for a random number of blocks.
 */
using System;
using System.Linq;
using Assets._syriLor.Pool;
using UnityEngine;
using BoxCollider = UnityEngine.BoxCollider;
using Random = UnityEngine.Random;

namespace Assets.Scripts.RoadSection
{
    public class BuildingBlockRepeater : MonoBehaviour
    {
        public int MinThemeDuration = 3;
        public int MaxThemeDuration = 10;

        public ThemeConfigBehaviour[] Themes;
        public bool SwapThemesByRandom;
        public bool StartWithRandomTheme;
        public Vector3 SpawnPos;
        public Vector3 BlockDistance;
        public DistanceGarbageCollector GarbageCollector;
        public int Theme = 0;
        int _maxTheme;
        int _nextTheme;
        public Vector3 BuildingPos;
        public Vector3 BuildingRot;
        public Vector3 GroundPos;
        


        void Awake()
        {
            _maxTheme = Themes.Count();
            if (StartWithRandomTheme)
            {
                // Integer Random.Range excludes the upper bound, so the index stays within Themes.
                Theme = Random.Range(0,_maxTheme);
            }
            // Runs after the optional random pick, so the theme that is actually in use gets
            // prewarmed.
            CurrentTheme.Prewarm();
        }

        private void ChangeTheme()
        {
            if (!SwapThemesByRandom) return;
            
            Theme = Random.Range(0, _maxTheme);
            // With the defaults this gives 3 to 9 blocks, because the upper bound is excluded.
            _nextTheme = Random.Range(MinThemeDuration, MaxThemeDuration);
        }
        
        private ThemeConfigBehaviour CurrentTheme
        {
            get { return Themes[Theme]; }
        }
        public BuildingAndGround AddBlock()
        {
            var theme = CurrentTheme;
            var building = theme.BuildingPool.Spawn<PoolObject>(SpawnPos + BuildingPos, Quaternion.Euler(BuildingRot));
            var ground = theme.GroundPool.Spawn<PoolObject>(SpawnPos + GroundPos);
            var enviroment = theme.EnvironmentPool.Spawn<PoolObject>(SpawnPos, Quaternion.identity);
            GarbageCollector.AddObject(building);
            GarbageCollector.AddObject(ground);
            GarbageCollector.AddObject(enviroment);
            SpawnPos += BlockDistance;
            _nextTheme--;
            // _nextTheme starts at zero, so the first block already drops it to -1 and triggers a
            // theme pick when swapping is on.
            if (_nextTheme <= 0)
            {
                ChangeTheme();
            }
            return new BuildingAndGround(building, ground, enviroment);
        }
    }
}
