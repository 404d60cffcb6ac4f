/*
 * Fake static ship interface; GetSourceRealStaticShip returns the real static ship it was built
 * from.
 */
namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 客户端表现过程中，将非玩家所属的FleetMemberInfo包装成LBFakeStaticShip用于飞船表现
    /// </summary>
    public interface ILBFakeStaticShipClient : ILBStaticPlayerShip
    {
        ILBStaticPlayerShip GetSourceRealStaticShip();
    }
}
