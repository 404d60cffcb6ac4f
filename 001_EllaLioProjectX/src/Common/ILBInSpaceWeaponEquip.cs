namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The in-space weapon and equip block of a ship, as cutscenes and the ship event dispatcher
    /// reach its weapon groups.
    /// </summary>
    public interface ILBInSpaceWeaponEquip
    {
        LBWeaponGroupBase GetHighSlotWeaponGroupByIndex(int index);

        LBSuperWeaponGroupBase GetSuperWeaponGroup();
    }
}
