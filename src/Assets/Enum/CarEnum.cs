/*
 * Declares the car models and the states a car's StateMachine<CarState> passes through; wheels
 * react to Driving and Braking.
 */
namespace Assets.Enum
{
    public enum Car
    {
        SA_Veh_ClassicCar,
        SA_Veh_ClassicCarA,
        SA_Veh_MuscleCar,
        SA_Veh_MuscleCarA,
        SA_Veh_Rv,
        SA_Veh_RvA,
        SA_Veh_Schoolbus,
        SA_Veh_BigUte,
    }

    public enum CarState
    {
        Waiting,
        Accelerating,
        Driving,
        Crash,
        Stopped,
        Repaired,
        Rotating,
        Braking,
        Gathering
    }
}
