/*
 * Manages a player's box-cracking queue, which runs through the crack data container taken from
 * the player context. Each Check method validates a request without changing state and returns a
 * negative error code on failure. The protected Impl methods then change the queue: adding boxes,
 * finishing the head box and chaining timers. Only the head of the in-queue list is timed by the
 * slot start and end times. Boxes that finish move to the cracked list, where they keep using slot
 * capacity until their reward is claimed.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockCrackBase
    {
        protected ILBPlayerContext m_playerCtx;
        protected ICrackDataContainer m_dc;
        protected LogicBlockItemStoreBase m_lbItemStore;
        protected LogicBlockCharacterBase m_lbCharacter;

        public LogicBlockCrackBase()
        {
        }

        /// <summary>
        /// Must run before any other member, because every method reads the context, data
        /// container, item store and character cached here.
        /// </summary>
        virtual public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_dc = m_playerCtx.GetCrackDC();
            m_lbItemStore = m_playerCtx.GetLBItemStore();
            m_lbCharacter = m_playerCtx.GetLBCharacter();

            return true;
        }

        virtual public bool PostInitialize()
        {
            return true;
        }

        public bool CheckCrackSlotExtend(int extendIndex, out int realMoneyCost, out int errCode)
        {
            realMoneyCost = 0;
            errCode = 0;

            // Only extension indexes 4 and 5 are accepted. Requiring the index to equal the
            // current available slot count means slots unlock one at a time: with 4 available,
            // only extendIndex 4 passes.
            if (extendIndex < 4 || extendIndex >= 6)
            {
                errCode = -1530;
                return false;
            }

            CrackSlotInfo csi = GetCrackSlotInfo();
            if (csi.m_availableSlotCount != extendIndex)
            {
                errCode = -1531;
                return false;
            }

            realMoneyCost = CalcCrackSlotExtendRealmMoneyCost(extendIndex);
            if (m_lbCharacter.GetRealMoney() < (ulong)realMoneyCost)
            {
                errCode = -1532;
                return false;
            }

            return true;
        }

        public bool CheckCrackQueueAddBox(int storeItemIndex, out int errCode)
        {
            errCode = 0;

            LBStoreItem storeItem = m_lbItemStore.GetItemByIndex(storeItemIndex);
            if (storeItem == null || storeItem.IsInBaseStore() == false)
            {
                errCode = -1533;
                return false;
            }
            if (storeItem.GetItemType() != ConfigData.StoreItemType.StoreItemType_CrackBox)
            {
                errCode = -1533;
                return false;
            }
            // The box must also be allowed to be suspended for cracking. Any nonzero code from the
            // item store is passed back as is.
            errCode = m_lbItemStore.CheckSuspendItem(storeItem, 1, ItemSuspendReason.Cracking, null);
            if (errCode != 0)
            {
                return false;
            }

            if (IsCrackQueueFull())
            {
                errCode = -1534;
                return false;
            }

            return true;
        }

        public bool CheckCrackQueueRemoveBox(int boxItemIndex, out int errCode)
        {
            errCode = 0;

            CrackSlotInfo csi = GetCrackSlotInfo();
            List<int> inQueueBoxItemIndexList = csi.m_inQueueItemIndexList;
            int index = inQueueBoxItemIndexList.IndexOf(boxItemIndex);
            if (index == -1)
            {
                errCode = -1535;
                return false;
            }
            // Index 0 is the box being cracked now, and it cannot be removed from the queue.
            if (index == 0)
            {
                errCode = -1536;
                return false;
            }

            LBStoreItem storeItem = m_lbItemStore.GetItemByIndex(boxItemIndex);
            errCode = m_lbItemStore.CheckResumeItem(storeItem, 1, true);
            if (errCode != 0)
            {
                return false;
            }

            return true;
        }

        public bool CheckCrackSpeedUpByRealMoney(int boxItemIndex, out int realMoneyCost, out int slotIndex, out int errCode)
        {
            realMoneyCost = 0;
            slotIndex = 0;
            errCode = 0;

            var crackSlotInfo = GetCrackSlotInfo();
            var inQueueBoxItemIndexList = crackSlotInfo.m_inQueueItemIndexList;
            slotIndex = inQueueBoxItemIndexList.IndexOf(boxItemIndex);
            if (slotIndex == -1)
            {
                errCode = -1537;
                return false;
            }

            var boxItem = m_lbItemStore.GetItemByIndex(boxItemIndex);
            if (boxItem == null || boxItem.GetItemType() != ConfigData.StoreItemType.StoreItemType_CrackBox)
            {
                errCode = -1537;
                return false;
            }

            // For the cracking box, the cost uses the whole start-to-end span stored in the slot
            // info. Waiting boxes are priced by their configured CrackTimeCost instead.
            if (slotIndex == 0)
            {
                var timeSpan = crackSlotInfo.m_endTime - crackSlotInfo.m_startTime;
                realMoneyCost = CalcRealMoneyCostByCrackingTime(timeSpan.TotalSeconds);
            }
            else
            {
                var crackBoxInfo = boxItem.GetConfigInfo<ConfigDataCrackBoxInfo>();
                realMoneyCost = CalcRealMoneyCostByCrackingTime(crackBoxInfo.CrackTimeCost);
            }
            if (m_lbCharacter.GetRealMoney() < (ulong)realMoneyCost)
            {
                errCode = -1538;
                return false;
            }

            return true;
        }

        public bool CheckCrackedBoxGetReward(int boxItemIndex, out int errCode)
        {
            errCode = 0;

            List<int> crackedBoxItemIndexList = GetCrackedBoxList();
            int index = crackedBoxItemIndexList.IndexOf(boxItemIndex);
            if (index == -1)
            {
                errCode = -1539;
                return false;
            }

            LBStoreItem itemBox = m_lbItemStore.GetItemByIndex(boxItemIndex);
            if (itemBox == null)
            {
                errCode = -1539;
                return false;
            }

            // Claiming the reward needs at least one free store slot.
            if (m_lbItemStore.HasSpace(1) == false)
            {
                errCode = -1540;
                return false;
            }

            return true;
        }

        public CrackSlotInfo GetCrackSlotInfo()
        {
            return m_dc.GetCrackSlotInfo();
        }

        protected bool IsCrackQueueFull()
        {
            CrackSlotInfo csi = GetCrackSlotInfo();
            List<int> boxItemList = GetCrackedBoxList();
            // Cracked boxes waiting for reward collection count against capacity. For example, 4
            // available slots with 2 queued and 2 cracked gives 4 <= 4, so the queue is full.
            if (csi.m_availableSlotCount <= csi.m_inQueueItemIndexList.Count + boxItemList.Count)
            {
                return true;
            }
            return false;
        }

        public List<int> GetCrackedBoxList()
        {
            return m_dc.GetCrackedBoxList();
        }

        protected void ExtendCrackSlot()
        {
            m_dc.ExtendCrackSlot();
            return;
        }

        protected void CrackQueueAddBoxImpl(LBStoreItem boxItem)
        {
            int boxItemIndex = boxItem.GetStoreItemIndex();

            CrackSlotInfo csi = GetCrackSlotInfo();
            // If the queue was empty, the new box becomes the head and its timer starts at the
            // current server time. Otherwise it waits behind the head with no timer change.
            if (csi.m_inQueueItemIndexList.Count == 0)
            {
                var csdi = boxItem.GetConfigInfo<ConfigDataCrackBoxInfo>();
                int timeCost = csdi.CrackTimeCost;

                // The box is added before the times are written, so UpdateCrackSlotQueue sees the
                // new head.
                m_dc.CrackSlotQueueAddBox(boxItemIndex);

                DateTime timeStart = m_playerCtx.GetCurrServerTime();
                DateTime timeFinish = timeStart.AddSeconds(timeCost);
                m_dc.UpdateCrackSlotQueue(timeStart, timeFinish);
            }
            else
            {
                m_dc.CrackSlotQueueAddBox(boxItemIndex);
            }

            return;
        }

        /// <summary>
        /// Moves the box at slotIndex from the queue to the cracked list and raises
        /// EventOnCrackComplete. The slot timer is touched only when the finished box was the head
        /// (slotIndex 0). An out-of-range index does nothing.
        /// </summary>
        protected void CrackCompleteImpl(int slotIndex=0)
        {
            CrackSlotInfo csi = GetCrackSlotInfo();
            if (csi.m_inQueueItemIndexList.Count <= slotIndex)
            {
                return;
            }

            int boxItemIndex = csi.m_inQueueItemIndexList[slotIndex];
            m_dc.CrackSlotQueueRemoveBox(boxItemIndex);
            m_dc.CrackedBoxAdd(boxItemIndex);

            FireEventOnCrackComplete(boxItemIndex);

            if (slotIndex != 0)
            {
                return;
            }

            // The next box starts at the previous end time, not the current time, so finished
            // boxes chain back to back. A box ending at 10:00 followed by one needing 300 seconds
            // gives 10:00 to 10:05.
            DateTime timeFinish = csi.m_endTime;
            if (csi.m_inQueueItemIndexList.Count != 0)
            {
                int nextCrackTime = 0;
                boxItemIndex = csi.m_inQueueItemIndexList[0];
                LBStoreItem boxItem = m_lbItemStore.GetItemByIndex(boxItemIndex);
                if (boxItem != null)
                {
                    var crackBoxInfo = boxItem.GetConfigInfo<ConfigDataCrackBoxInfo>();
                    nextCrackTime = crackBoxInfo.CrackTimeCost;
                }

                m_dc.UpdateCrackSlotQueue(timeFinish, timeFinish.AddSeconds(nextCrackTime));
            }
            else
            {
                // With the queue now empty, both times are set to DateTime.MaxValue.
                m_dc.UpdateCrackSlotQueue(DateTime.MaxValue, DateTime.MaxValue);
            }

            return;
        }

        public void FireEventOnCrackComplete(int boxItemIndex)
        {
            if (EventOnCrackComplete != null)
            {
                EventOnCrackComplete(boxItemIndex);
            }
        }

        public int CalcCrackSlotExtendRealmMoneyCost(int extendIndex)
        {
            // Index 4 uses the UNLOCK4 constant; any other index uses the UNLOCK5 constant.
            // CheckCrackSlotExtend limits callers to 4 or 5.
            if (extendIndex == 4)
            {
                var configConst = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.CRACKSLOT_UNLOCK4DIAMOND);
                return configConst.Value;
            }
            else
            {
                var configConst = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.CRACKSLOT_UNLOCK5DIAMOND);
                return configConst.Value;
            }
        }

        public int CalcRealMoneyCostByCrackingTime(double seconds)
        {
            int realMoney = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.CRACK_1MINUTEDIAMOND).Value;
            // The seconds are divided by the configured constant and rounded up, so any partial
            // unit costs a full one. For example, 150 seconds with a constant of 60 gives
            // ceil(2.5) = 3.
            return (int)Math.Ceiling(seconds / realMoney);
        }

        /// <summary>
        /// Raised by CrackCompleteImpl, which passes the store index of the box just moved to the
        /// cracked list.
        /// </summary>
        public event Action<int> EventOnCrackComplete;
    }
}
