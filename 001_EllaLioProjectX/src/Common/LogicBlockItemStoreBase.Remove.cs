using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public partial class LogicBlockItemStoreBase
    {
        /// <summary>
        /// Takes count items from the stack at index. errCode is CheckRemoveMSStoreItem's answer;
        /// on failure nothing changes. Removing the whole stack deletes it, a part leaves the rest.
        /// </summary>
        public virtual bool RemoveMSStoreItemByIndex(int index, int count, out int errCode,
            OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
            string operateLogLocation = null)
        {
            errCode = CheckRemoveMSStoreItem(index, count);
            if (errCode != (int)ErrorCodes.OK)
            {
                return false;
            }

            LBStoreItem item = GetItemByIndex(index);
            RemoveFromStack(item, count, operateLogCauseId, operateLogLocation);
            return true;
        }

        /// <summary>
        /// Takes count items of one kind from the base store, draining the bound stack first, then
        /// the unbound freezing one, then the unbound one (the stacks GetMSStoreItemCountById
        /// counts). If they hold fewer than count together, errCode is ItemStore_CountNotEnough
        /// and nothing is removed.
        /// </summary>
        public virtual bool RemoveMSStoreItem(StoreItemType itemType, int itemId, int itemCount, out int errCode,
            OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
            string operateLogLocation = null)
        {
            if (itemCount <= 0)
            {
                errCode = (int)ErrorCodes.ArgumentError;
                return false;
            }
            if (GetMSStoreItemCountById(itemType, itemId) < itemCount)
            {
                errCode = (int)ErrorCodes.ItemStore_CountNotEnough;
                return false;
            }

            int left = itemCount;
            LBStoreItem[] stacks =
            {
                GetMSStoreItemById(itemType, itemId, true),
                GetMSStoreItemById(itemType, itemId, false, true),
                GetMSStoreItemById(itemType, itemId, false)
            };
            foreach (LBStoreItem stack in stacks)
            {
                if (left == 0)
                {
                    break;
                }
                if (stack == null)
                {
                    continue;
                }
                int take = stack.GetItemCount() < left ? stack.GetItemCount() : left;
                RemoveFromStack(stack, take, operateLogCauseId, operateLogLocation);
                left -= take;
            }

            errCode = (int)ErrorCodes.OK;
            return true;
        }

        private void RemoveFromStack(LBStoreItem item, int count,
            OperateLogItemChangeType operateLogCauseId, string operateLogLocation)
        {
            int itemCount = item.GetItemCount();
            if (count >= itemCount)
            {
                RemoveItemDirectly(item, operateLogCauseId, operateLogLocation);
            }
            else
            {
                UpdateItemDirectly(item, itemCount - count, -count, operateLogCauseId, operateLogLocation);
            }
        }
    }
}
