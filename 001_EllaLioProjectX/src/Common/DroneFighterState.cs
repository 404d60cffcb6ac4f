namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Phases of a drone fighter launch, in order; a state after Fighting means the drones no
    /// longer fight.
    /// </summary>
    public enum DroneFighterState
    {
        Formuping,
        FlyTo,
        Fighting,
        FlyReturn,
        End,
    }
}
