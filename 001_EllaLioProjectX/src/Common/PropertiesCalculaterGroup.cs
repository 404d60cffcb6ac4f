namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Cache group marks of the properties calculators. A weapon or equip slot group holds its own
    /// properties in cache groups 0 to 2 (LBWeaponEquipGroupBase.HasPropertiesGroup_), so a group
    /// below SlotGroupProperty going dirty can change what the slot groups compute.
    /// </summary>
    public enum PropertiesCalculaterGroup
    {
        SlotGroupProperty = 3,
    }
}
