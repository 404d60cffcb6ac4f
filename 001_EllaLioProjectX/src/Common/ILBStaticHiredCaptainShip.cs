/*
 * Describes a static ship with a hired captain. It adds only access to an ILBPlayerContext on top
 * of the static ship contract.
 */
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ILBStaticHiredCaptainShip : ILBStaticShip, ILBSpaceShipBasic, ILBShipItemStoreContainer
    {
        #region LogicBlock

        ILBPlayerContext GetLBPlayerContext();

        #endregion
    }
}
