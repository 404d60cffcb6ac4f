namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Fixed slot counts of a ship's equip slot kinds.
    /// </summary>
    public enum ShipEquipSlotDimension
    {
        /// <summary>
        /// High slots a ship template holds; 3, as the hangar's high slot panel shows at most
        /// three high slot groups (HangarShipWeaponEquipSlotPanelUIController.HighSlotGroupMaxCount).
        /// </summary>
        ShipEquipSlotDimension_High = 3,
    }
}
