namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A loop effect following the ship's speed.
    /// </summary>
    public class SpaceShipCommonLoopEffect_ChangingBySelfSpeed : SpaceShipCommonLoopEffect_ChangingByLerp01
    {
        public SpaceShipCommonLoopEffect_ChangingBySelfSpeed(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        protected override float GetCurrValue()
        {
            return GetOwnerSpeed();
        }
    }
}
