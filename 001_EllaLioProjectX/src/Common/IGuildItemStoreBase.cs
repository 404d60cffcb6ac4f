/*
 * Extends the shared store item lookups with direct item removal and a check that a store slot
 * matches a given ItemInfo.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildItemStoreBase : IGuildItemStoreItemOperationBase
    {
        /// <summary>
        /// Both logging arguments are optional, defaulting to OperateLogItemChangeType.None and a
        /// null location.
        /// </summary>
        void RemoveItemDirectly(LBStoreItem item, OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
                                string operateLogLocation = null);

        bool IsGuildStoreItemMatched(int storeItemIndex, ItemInfo comparedItemInfo);
    }
}
