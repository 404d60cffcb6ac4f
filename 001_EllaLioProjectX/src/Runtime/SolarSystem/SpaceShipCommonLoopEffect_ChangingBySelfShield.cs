namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A loop effect following the ship's shield, as a percentage of its maximum.
    /// </summary>
    public class SpaceShipCommonLoopEffect_ChangingBySelfShield : SpaceShipCommonLoopEffect_ChangingByLerp01
    {
        public SpaceShipCommonLoopEffect_ChangingBySelfShield(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        protected override float GetCurrValue()
        {
            var clientShip = OwnerClientShip;
            return clientShip != null ? clientShip.GetLBBasicCtx().GetShieldPercent() : 0f;
        }
    }
}
