namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A loop effect following the ship's speed as a percentage of its cruise speed.
    /// </summary>
    public class SpaceShipCommonLoopEffect_ChangingBySpeedOverPercent : SpaceShipCommonLoopEffect_ChangingByLerp01
    {
        public SpaceShipCommonLoopEffect_ChangingBySpeedOverPercent(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        protected override float GetCurrValue()
        {
            float maxCruiseSpeed = GetOwnerMaxCruiseSpeed();
            return maxCruiseSpeed > 0 ? GetOwnerSpeed() / maxCruiseSpeed * 100f : 0f;
        }
    }
}
