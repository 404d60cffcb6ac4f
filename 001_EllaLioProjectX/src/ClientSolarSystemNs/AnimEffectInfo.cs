namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// An animation effect an NPC ship plays: the effect's name.
    /// </summary>
    public class AnimEffectInfo
    {
        public string m_effectName;
    }
}
