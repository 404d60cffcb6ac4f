namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A loop effect following the number of targets around the ship (those its AOI follows),
    /// from none to DefaultMaxLocalTargetCount.
    /// </summary>
    public class SpaceShipCommonLoopEffect_ChangingByLocalTargetCount : SpaceShipCommonLoopEffect_ChangingByLerp01
    {
        public const float DefaultMaxLocalTargetCount = 10f;

        public SpaceShipCommonLoopEffect_ChangingByLocalTargetCount(SpaceShipController ownerShip) : base(ownerShip)
        {
            InitEffectChangingData(0f, DefaultMaxLocalTargetCount, false);
        }

        protected override float GetCurrValue()
        {
            var clientShip = OwnerClientShip;
            if (clientShip == null || clientShip.GetLBAOI() == null)
            {
                return 0f;
            }
            return clientShip.GetLBAOI().GetCurrInterestTargetList().Count;
        }
    }
}
