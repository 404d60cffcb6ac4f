/*
 * Client-side periodic buff that stores, when built, whether its amount is a percentage, and
 * overrides the per-period hook with an empty body.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBBufHOTEnergyClient : LBBufHotBase
    {

        public LBBufHOTEnergyClient(ConfigDataBufInfo confInfo, uint instanceId, bool isPercentHOT)
            : base(confInfo, instanceId)
        {
            IsPercentHOT = isPercentHOT;
        }

        protected override void OnPeriod(uint tickTime)
        {
        }

        /// <summary>
        /// Fixed at construction; LBBuffFactoryClient passes true for BufType_HOTEnergyPercent and
        /// false for BufType_HOTEnergy.
        /// </summary>
        public bool IsPercentHOT
        {
            get;
            private set;
        }
    }
}
