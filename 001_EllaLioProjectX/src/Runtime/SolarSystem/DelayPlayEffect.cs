namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// An effect played after a delay. Only the hotfix delegate registration (AutoIL.ILRegType)
    /// names this type; no code reads a member yet.
    /// </summary>
    public class DelayPlayEffect
    {
    }
}
