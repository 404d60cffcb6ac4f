/*
 * Holds public scan signals per solar system: whole-system lookup and add, lookup of one signal
 * type through out parameters, removal of a type's list or of one signal by instance id, and
 * preciseness updates.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ISpaceSignalDataContainer
    {
        // 获取某星系中的所有公开扫描信号信息
        SolarSystemSpaceSignalInfo GetSolarSystemSpaceSignalInfo(int solarSystemId);
        // 根据signalType获取某星系中具体的某个类型的公开扫描信号信息
        void GetSolarSystemSpaceSignalInfo(int solarSystemId, SignalType signalType, out SolarSystemSpaceSignalInfo ssssi, out SpaceSignalResultInfo resultInfo);
        // 删除单种信号列表
        void RemoveSolarSystemSpaceSignalResultInfo(SolarSystemSpaceSignalInfo ssssi, SignalType signalType);
        // 添加新的某星系的所有扫描公开信号
        void AddNewSolarSystemSpaceSignalInfo(int solarSystemId, SolarSystemSpaceSignalInfo ssssi);
        // 更新精度
        void UpdateSignalPreciseness(int solarSystemId, SignalType signalType, ulong signalInstanceId, int preciseness);
        // 将过期的信号清除
        // return total count
        int TryClearExpiredSignalAndRecalculateTotalCount();

        // 将某个公开信号移除
        void RemoveSignalByInstanceId(int solarSystemId, ulong insId);
    }
}
