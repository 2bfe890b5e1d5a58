// Stand-in for VoxelBusters native plugins (VoxelBusters.NativePlugins): game services with a local player.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eLeaderboardTimeScope
    {
        WEEK
    }

    /// <summary>
    /// Always available. The local user signs in and out at once; scores and achievement progress
    /// need a signed-in user and are kept here (best score per leaderboard, highest progress per
    /// achievement); the leaderboard and achievement screens print them.
    /// </summary>
    public class GameServices
    {
        private readonly LocalUser _localUser = new LocalUser();
        private readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
        private readonly Dictionary<string, double> _achievements = new Dictionary<string, double>();

        public LocalUser LocalUser { get { return _localUser; } }

        public bool IsAvailable()
        {
            // Fixed to true in this stub on every platform; the plugin itself reports whether the
            // device's game service can be used.
            return true;
        }

        public void ReportScoreWithGlobalID(string globalID, long score, Action<bool, string> onCompletion)
        {
            if (!_localUser.IsAuthenticated)
            {
                if (onCompletion != null) onCompletion(false, "The local user is not signed in.");
                return;
            }
            long old;
            if (!_scores.TryGetValue(globalID, out old) || score > old) _scores[globalID] = score;
            if (onCompletion != null) onCompletion(true, null);
        }

        public void ReportProgressWithGlobalID(string globalID, double percentComplete, Action<bool, string> onCompletion)
        {
            if (!_localUser.IsAuthenticated)
            {
                if (onCompletion != null) onCompletion(false, "The local user is not signed in.");
                return;
            }
            double old;
            if (!_achievements.TryGetValue(globalID, out old) || percentComplete > old) _achievements[globalID] = percentComplete;
            if (onCompletion != null) onCompletion(true, null);
        }

        /// <summary>An empty id shows every leaderboard.</summary>
        public void ShowLeaderboardUIWithGlobalID(string globalID, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
        {
            var parts = new List<string>();
            foreach (var kv in _scores)
            {
                if (string.IsNullOrEmpty(globalID) || kv.Key == globalID) parts.Add(kv.Key + "=" + kv.Value);
            }
            Debug.Log("[Leaderboards] " + (parts.Count == 0 ? "no scores" : string.Join(", ", parts.ToArray())));
            if (onCompletion != null) onCompletion(null);
        }

        public void ShowAchievementsUI(Action<string> onCompletion)
        {
            var parts = new List<string>();
            foreach (var kv in _achievements) parts.Add(kv.Key + "=" + kv.Value + "%");
            Debug.Log("[Achievements] " + (parts.Count == 0 ? "none" : string.Join(", ", parts.ToArray())));
            if (onCompletion != null) onCompletion(null);
        }
    }

    /// <summary>The player on this device.</summary>
    public class LocalUser
    {
        public bool IsAuthenticated { get; private set; }
        public string Alias { get { return IsAuthenticated ? "Player" : null; } }

        public void Authenticate(Action<bool, string> onCompletion)
        {
            IsAuthenticated = true;
            Debug.Log("[GameServices] signed in as " + Alias);
            if (onCompletion != null) onCompletion(true, null);
        }

        public void SignOut(Action<bool, string> onCompletion)
        {
            IsAuthenticated = false;
            Debug.Log("[GameServices] signed out");
            if (onCompletion != null) onCompletion(true, null);
        }

        /// <summary>Gives a blank 1x1 image.</summary>
        public void GetImageAsync(Action<Texture2D, string> onCompletion)
        {
            if (onCompletion == null) return;
            if (!IsAuthenticated)
            {
                onCompletion(null, "The local user is not signed in.");
                return;
            }
            onCompletion(new Texture2D(1, 1), null);
        }
    }
}
