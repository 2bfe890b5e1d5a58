// Stand-in for the Unity engine (UnityEngine.QualitySettings): plain, state only.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static readonly string[] s_Names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        private const int DefaultLevel = 3;
        private static int s_Level = DefaultLevel;

        public static string[] names { get { return (string[])s_Names.Clone(); } }

        public static int GetQualityLevel() { return s_Level; }

        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1);
        }

        // Called by EngineHost.Reset: back to the default level.
        internal static void ResetState() { s_Level = DefaultLevel; }
    }
}
