/*
 * A LBBufDotBase buff that only forwards config and instance id to its base. Its OnPeriod override
 * does nothing.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBBufDOTEnergyClient : LBBufDotBase
    {
        public LBBufDOTEnergyClient(ConfigDataBufInfo confInfo, uint instanceId)
            : base(confInfo, instanceId)
        {
        }

        protected override void OnPeriod(uint tickTime)
        {
        }
    }
}
