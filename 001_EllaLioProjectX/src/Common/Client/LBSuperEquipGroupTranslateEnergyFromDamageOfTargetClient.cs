namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that channels into a target and turns the damage dealt into energy: applies the synced launch, pays each loop, ends when the server says so and relays the process callbacks to listeners.
    /// On the client it works as the channel equip; the energy gained comes with the server's
    /// sync.
    /// </summary>
    public class LBSuperEquipGroupTranslateEnergyFromDamageOfTargetClient : LBSuperEquipGroupChannelClient
    {
        public LBSuperEquipGroupTranslateEnergyFromDamageOfTargetClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }
    }
}
