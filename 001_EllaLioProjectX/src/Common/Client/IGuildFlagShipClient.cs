using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Pack and unpack move a flagship between the item store and a hangar, and both report success
    /// as bool. PackShipToItemStore lists each restored equipment item as one
    /// StoreItemTransformInfo.
    /// </summary>
    public interface IGuildFlagShipClient : IGuildFlagShipBase
    {
        /// <summary>
        /// 将指定的旗舰打包解除并且转移到物品仓库
        /// </summary>
        /// <param name="shipHangarInsId"></param>
        /// <param name="shipPackedItemInsId"></param>
        /// <param name="hangarIndex"></param>
        /// <param name="shipUnpackedItemInsId"></param>
        /// <param name="unpackedItemIndex"></param>
        /// <param name="currTime"></param>
        bool UnpackShipFromItemStore(ulong shipHangarInsId, ulong shipPackedItemInsId, int hangarIndex,
            ulong shipUnpackedItemInsId, int unpackedItemIndex, DateTime currTime);

        /// <summary>
        /// 将物品仓库的旗舰打包转移到指定的飞船仓库
        /// </summary>
        /// <param name="shipHangarInsId"></param>
        /// <param name="hangarIndex"></param>
        /// <param name="resumeStoreItemIndex"></param>
        /// <param name="resumeItemInsId"></param>
        /// <param name="resumedShipEquipInfoList"></param>
        /// <param name="toItem"></param>
        /// <returns></returns>
        bool PackShipToItemStore(ulong shipHangarInsId, int hangarIndex, int resumeStoreItemIndex, ulong resumeItemInsId,
            List<StoreItemTransformInfo> resumedShipEquipInfoList, out LBStoreItem toItem);

        /// <summary>
        /// The hangar locker arrives as a separate string beside the protocol detail info.
        /// </summary>
        void AddOrUpdateGuildFlagShipHangarInfo(ProGuildFlagShipHangarDetailInfo shipHangarDetailInfo,
            string hangarLocker);

        void UpdateGuildFlagShipOptLogInfoList(List<GuildFlagShipOptLogInfo> logInfoList);
    }
}
