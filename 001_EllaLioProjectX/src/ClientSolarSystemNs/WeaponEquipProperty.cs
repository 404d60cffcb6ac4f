namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// The state of a weapon or equip group that an energy callback reports: the group's slot
    /// index and its current energy.
    /// </summary>
    public class WeaponEquipProperty
    {
        public int m_groupIndex;
        public float m_currEnergy;
    }
}
