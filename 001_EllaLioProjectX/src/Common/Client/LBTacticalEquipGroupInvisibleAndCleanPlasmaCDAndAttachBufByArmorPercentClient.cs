namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that, when armor falls low, makes the ship invisible, clears the plasma cooldowns (the server sends them) and attaches bufs: applies the synced invisibility launch and relays its callbacks to listeners.
    /// On the client it works as the armor-percent invisibility equip; the cooldowns it clears
    /// come with the server's sync.
    /// </summary>
    public class LBTacticalEquipGroupInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercentClient : LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient
    {
        public LBTacticalEquipGroupInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercentClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }
    }
}
