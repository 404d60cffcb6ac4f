/*
 * Contract a client solar-system space offers its objects: typed lookup by uint id, tick delta,
 * system and stargate config, and object removal deferred to tick end.
 */
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    ///
    /// 表示客户端space运行环境中需要用到的全局性的一些信息获取
    ///
    public interface IClientSolarSytemSpaceContext: ILBSpaceContext, ILBSpaceProcessContainer
    {
        T GetObjectByObjId<T>(uint id) where T : ClientSpaceObject;
        uint GetTickDelta();
        GDBSolarSystemInfo GetGDBSolarSystemConf();
        void RemoveObjectOnTickEnd(ClientSpaceObject spaceObj);
        GDBStargateInfo GetGDBStarGateByGDBConfId(int gdbConfId);                
    }
}
