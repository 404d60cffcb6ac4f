/*
 * Guild flag ship component adding lookup of a static flag ship by driver id.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompFlagShipBase : IGuildFlagShipBase
    {
        ILBStaticFlagShip GetStaticFlagShipByDriver(string driverId);
    }
}
