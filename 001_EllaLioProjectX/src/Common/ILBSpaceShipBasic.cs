/*
 * Sets the minimal contract shared by in-space and static ships: the ship data container, ship
 * config info, a default around radius for a target, and a buff factory.
 */
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ILBSpaceShipBasic
    {
        #region 对Context有负担的增值函数
        IShipDataContainer GetShipDataContainer();
        ConfigDataSpaceShipInfo GetShipConfInfo();

        float GetDefaultAroundRadius(ILBSpaceTarget target);

        ILBBuffFactory GetBufFactory();
        #endregion
    }
}
