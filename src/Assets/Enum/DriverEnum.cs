/*
 * Declares the selectable driver characters, their idle animations and the two behaviours a driver
 * can take. Members have implicit values counting from zero in declared order, so inserting or
 * reordering entries shifts the numbers of every later one.
 */
namespace Assets.Enum
{
    public enum Driver
    {
        SA_Char_Survivor_Biohazard,
        SA_Char_Survivor_Businessman,
        SA_Char_Survivor_Doctor,
        SA_Char_Survivor_Farmer,
        SA_Char_Survivor_FemaleHero,
        SA_Char_Survivor_FemalePyro,
        SA_Char_Survivor_FemaleSoldier,
        SA_Char_Survivor_FemaleTrenchcoat,
        SA_Char_Survivor_Hazard,
        SA_Char_Survivor_HoodedMan,
        SA_Char_Survivor_InjuredMan,
        SA_Char_Survivor_Male_01,
        SA_Char_Survivor_Male_02,
        SA_Char_Survivor_Male_03,
        SA_Char_Survivor_Male_04,
        SA_Char_Survivor_MaleHunter,
        SA_Char_Survivor_MaleTrenchcoat,
        SA_Char_Survivor_OldMan,
        SA_Char_Survivor_Prisoner,
        SA_Char_Survivor_RoadWorker,
        SA_Char_Survivor_Scout,
        SA_Char_Survivor_Sheriff,
    }

    /// <summary>
    /// Idle is zero and so the default animation.
    /// </summary>
    public enum DriverAnimation
    {
        Idle,
        CrossedArms,
        HandOnHips,
        CheckWatch,
        SexyDance,
        Smoking,
        Salute,
        WipeMouth,
        LeaningAgainstWall,
        SittingOnGround
    }

    /// <summary>
    /// A driver either fights or repairs.
    /// </summary>
    public enum DriverBehavior
    {
        Fight,
        Repair
    }
}
