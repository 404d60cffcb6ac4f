namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A loop effect following the ship's energy, as a percentage of its maximum.
    /// </summary>
    public class SpaceShipCommonLoopEffect_ChangingBySelfEnergy : SpaceShipCommonLoopEffect_ChangingByLerp01
    {
        public SpaceShipCommonLoopEffect_ChangingBySelfEnergy(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        protected override float GetCurrValue()
        {
            var clientShip = OwnerClientShip;
            return clientShip != null ? clientShip.GetLBBasicCtx().GetEnergyPercent() : 0f;
        }
    }
}
