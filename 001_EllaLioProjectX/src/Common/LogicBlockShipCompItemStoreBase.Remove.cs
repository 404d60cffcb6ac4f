using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public partial class LogicBlockShipCompItemStoreBase
    {
        /// <summary>
        /// Takes count items of one kind out of the hold, draining the bound stack first, then the
        /// frozen one, then the plain one (the stacks GetShipStoreItemCountByConfigId counts). If
        /// they hold fewer than count together, or a stack may not be removed (CheckRemoveItem),
        /// errCode says why and nothing is removed.
        /// </summary>
        public bool RemoveItem(StoreItemType itemType, int itemConfigId, int count, out int errCode,
            OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
            string operateLogLocation = null)
        {
            if (count <= 0)
            {
                errCode = -104;
                return false;
            }
            if (GetShipStoreItemCountByConfigId(itemType, itemConfigId) < count)
            {
                errCode = -103;
                return false;
            }

            LBShipStoreItemBase[] stacks =
            {
                GetShipStoreItemByConfigId(itemType, itemConfigId, true, false),
                GetShipStoreItemByConfigId(itemType, itemConfigId, false, true),
                GetShipStoreItemByConfigId(itemType, itemConfigId, false, false)
            };

            int left = count;
            foreach (LBShipStoreItemBase stack in stacks)
            {
                if (stack == null || left == 0)
                {
                    continue;
                }
                int take = stack.GetItemCount() < left ? stack.GetItemCount() : left;
                errCode = CheckRemoveItem(stack, take);
                if (errCode != 0)
                {
                    return false;
                }
                left -= take;
            }

            left = count;
            foreach (LBShipStoreItemBase stack in stacks)
            {
                if (stack == null || left == 0)
                {
                    continue;
                }
                int take = stack.GetItemCount() < left ? stack.GetItemCount() : left;
                RemoveItemImpl(stack, take, operateLogCauseId, operateLogLocation);
                left -= take;
            }

            errCode = 0;
            return true;
        }
    }
}
