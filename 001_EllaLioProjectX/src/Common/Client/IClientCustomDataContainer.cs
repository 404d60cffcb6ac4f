/*
 * Client store that records which destroyed guild flagships, building lost reports and sovereign
 * lost reports the player has read. It also holds custom values under string keys, either as long
 * or as bool. Read markers are checked and added by id, and there are clear calls for them; only
 * flagship markers can also be removed one by one.
 */
namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 客户端表现客户端数据容器，主要提供操作接口
    /// </summary>
    public interface IClientCustomDataContainer
    {
        /// <summary>
        /// Takes no parameters, so any starting data has to come from the implementation itself.
        /// </summary>
        void Init();

        bool IsDestoryedGuildFlagShipRead(ulong shipInstanceId);

        void AddHaveReadDestoryedGuildFlagShip(ulong shipInstanceId);

        void RemoveHaveReadDestoryedGuildFlagShip(ulong shipInstanceId);

        void ClearHaveDestoryedGuildFlagShip();

        bool IsBuildingLostReportRead(ulong reportId);

        bool IsSovereignLostReportRead(ulong reportId);

        void AddHaveReadBuildingLostReport(ulong reportId);

        void AddHaveReadSovereignLostReport(ulong reportId);

        void ClearHaveReadLostReport();

        void AddOrUpdateCustomData(string dataStrKey, long dataValue);

        void AddOrUpdateCustomData(string dataStrKey, bool dataValue);

        /// <summary>
        /// Each overload reads the value stored under a string key of its own type; the bool result
        /// goes with the out value.
        /// </summary>
        bool TryGetCustomData(string dataStrKey, out long dataValue);

        bool TryGetCustomData(string dataStrKey, out bool dataValue);
    }
}
