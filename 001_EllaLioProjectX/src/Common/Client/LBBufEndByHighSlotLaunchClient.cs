/*
 * Client-side ship fight buff that passes config and instance id straight to LBShipFightBuf,
 * adding no behaviour of its own.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBBufEndByHighSlotLaunchClient : LBShipFightBuf
    {
        public LBBufEndByHighSlotLaunchClient(ConfigDataBufInfo confInfo, uint instanceId)
            : base(confInfo, instanceId)
        {
        }
    }
}
