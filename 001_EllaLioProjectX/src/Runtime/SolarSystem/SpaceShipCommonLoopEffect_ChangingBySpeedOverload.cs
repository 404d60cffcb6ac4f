namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A loop effect following how far the ship's speed is above its cruise speed.
    /// </summary>
    public class SpaceShipCommonLoopEffect_ChangingBySpeedOverload : SpaceShipCommonLoopEffect_ChangingByLerp01
    {
        public SpaceShipCommonLoopEffect_ChangingBySpeedOverload(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        protected override float GetCurrValue()
        {
            return GetOwnerSpeed() - GetOwnerMaxCruiseSpeed();
        }
    }
}
