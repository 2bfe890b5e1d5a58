// Scene placeholder, filled by its issue.
namespace Player
{
    public static partial class Scenes
    {
        static void BuildShop() { }
        static void BuildSettings() { }
        static void BuildCredits() { }
        static void BuildDice() { }
    }
}
