/*
 * Collects compile-time values shared across the game's scripts: credit costs, block and lane
 * sizes, caps on drivers, prizes, dice and lanes, leaderboard identifiers, icon markup, build
 * flags and scene names. The nested classes only group constants under a common prefix.
 */
using System.IO;
using UnityEngine;

public class GameConstants
{
    public const int CreditsPerPart = 5;
    public const int SearchDurationMultiplier = 6;
    public const int CreditsForUpgradeMenuShaker = 50;

    public const bool OrientationSwitchRequired = false;

    /// <summary>
    /// One block is this many units long.
    /// </summary>
    public const int BlockSize = 10;
    public const int MaxDriverAmount = 10;
    public const int MaxPrizeAmount = 24;
    public const int MaxDiceAmount = 4;
    
    public const float LaneSize = .5f;
    /// <summary>
    /// BlockConstructor clamps the lane count to this, and RoadBlockRepeater picks its road pool by
    /// lane count minus one, so it needs at least this many pools.
    /// </summary>
    public const int MaxLanes = 3;

    public const float InvincibleDuration = 7f;

    public static string GetScreenshotPath()
    {
        // Builds the path by hand with the platform separator, placing the file directly in
        // Unity's persistent data folder.
        return Application.persistentDataPath + Path.DirectorySeparatorChar + "screenshot.png";
    }

    public class Ads
    {
        public const string AdMobInterstitialId = "ca-app-pub-0000000000000000/0000000000";
    }

    public class Leaderboards
    {
        public const string BestDistance = "leaderboardBestDistance";
        public const string TotalDistance = "leaderboardTotalDistance";
        public const string MostKills = "leaderboardMostKills";
        public const string TotalKills = "leaderboardTotalKills";
    }

    public class IconTags
    {
        /// <summary>
        /// Each value is a TextMeshPro rich-text sprite tag that picks a sprite by name from the
        /// sprite asset called iconlist; doubled quotes are how a verbatim string holds a quote.
        /// </summary>
        public const string Credits = @"<sprite=""iconlist"" name=""Credit"">";
        public const string Gear = @"<sprite=""iconlist"" name=""Gear"">";
        public const string Boost = @"<sprite=""iconlist"" name=""Boost"">";
        public const string Heart = @"<sprite=""iconlist"" name=""Heart"">";
        public const string HeartEmpty = @"<sprite=""iconlist"" name=""HeartEmpty"">";
        public const string GooglePlay = @"<sprite=""iconlist"" name=""GooglePlay"">";
        public const string Unlocked = @"<sprite=""iconlist"" name=""Unlocked"">";
    }

    public class Driving
    {
        public const float TopSpeedIncrease = 0.018f;
    }

    public class Build
    {
        public const string Title = "Last DriverZ";
        public const bool IsDemo = false;
        public const bool IsRelease = true;
        public const string Version = "1.0.6";
    }
    
    public class Scenes
    {
        public const string Game = "game";
        public const string Upgrades = "upgrades";
        public const string Dice = "dice";
        public const string Crates = "crates";
        public const string Shop = "shop";
        public const string Settings = "settings";
        public const string GameOver = "gameover";
        public const string Credits = "credits";
    }
}
