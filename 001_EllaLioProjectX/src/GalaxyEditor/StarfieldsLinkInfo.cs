namespace EllaLio.ProjectX.GalaxyEditor
{
    /// <summary>
    /// A link between two starfields, as SolarSystemsLinkInfo and StargroupsLinkInfo link solar
    /// systems and star groups. Only the hotfix delegate registration (AutoIL.ILRegType) names this
    /// type; no code reads a member yet.
    /// </summary>
    [System.Serializable]
    public class StarfieldsLinkInfo
    {
    }
}
