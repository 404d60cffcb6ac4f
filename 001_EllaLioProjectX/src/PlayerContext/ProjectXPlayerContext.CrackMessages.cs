using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Box cracking: the requests for the crack slots and queue, the server's replies (applied to
    /// the crack logic block on success) and the events the crack screens wait on.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<int> EventOnCrackSlotExtendAck;

        /// <summary>
        /// The result and the store index of the box now waiting in the queue.
        /// </summary>
        public event Action<int, int> EventOnCrackQueueAddBoxAck;

        public event Action<int> EventOnCrackQueueRemoveBoxAck;

        public event Action<int> EventOnCrackSpeedUpByRealMoneyAck;

        /// <summary>
        /// The result and the items the box gave.
        /// </summary>
        public event Action<int, List<StoreItemUpdateInfo>> EventOnCrackedBoxGetRewardAck;

        /// <summary>
        /// The store index of the box whose cracking finished.
        /// </summary>
        public event Action<int> EventOnCrackCompleteNtf;

        public bool SendCrackSlotExtendReq(int extendIndex)
        {
            Debug.Log(string.Format("SendMessage SendCrackSlotExtendReq extendIndex: {0}", extendIndex));
            return SendRequest(new CrackSlotExtendReq { ExtendIndex = extendIndex }, "SendCrackSlotExtendReq");
        }

        public bool SendCrackQueueAddBoxReq(int storeItemIndex)
        {
            Debug.Log(string.Format("SendMessage SendCrackQueueAddBoxReq storeItemIndex: {0}", storeItemIndex));
            return SendRequest(new CrackQueueAddBoxReq { StoreItemIndex = storeItemIndex }, "SendCrackQueueAddBoxReq");
        }

        public bool SendCrackQueueRemoveBoxReq(int boxItemIndex)
        {
            Debug.Log(string.Format("SendMessage SendCrackQueueRemoveBoxReq boxItemIndex: {0}", boxItemIndex));
            return SendRequest(new CrackQueueRemoveBoxReq { BoxItemIndex = boxItemIndex }, "SendCrackQueueRemoveBoxReq");
        }

        public bool SendCrackSpeedUpByRealMoneyReq(int boxItemIndex)
        {
            Debug.Log(string.Format("SendMessage SendCrackSpeedUpByRealMoneyReq boxItemIndex: {0}", boxItemIndex));
            return SendRequest(new CrackSpeedUpByRealMoneyReq { BoxItemIndex = boxItemIndex }, "SendCrackSpeedUpByRealMoneyReq");
        }

        public bool SendCrackBoxGetRewardReq(int boxItemIndex)
        {
            Debug.Log(string.Format("SendMessage SendCrackBoxGetRewardReq boxItemIndex: {0}", boxItemIndex));
            return SendRequest(new CrackedBoxGetRewardReq { BoxItemIndex = boxItemIndex }, "SendCrackBoxGetRewardReq");
        }

        /// <summary>
        /// On success the real money is paid and a slot added.
        /// </summary>
        public void OnCrackSlotExtendAck(CrackSlotExtendAck ack)
        {
            Debug.Log(string.Format("OnCrackSlotExtendAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbCrack.CrackSlotExtend(ack.ExtendIndex, ack.RealMoneyCost);
            }
            EventOnCrackSlotExtendAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// On success the box is suspended in the item store at the index the server gave and
        /// joins the queue.
        /// </summary>
        public void OnCrackQueueAddBoxAck(CrackQueueAddBoxAck ack)
        {
            Debug.Log(string.Format("OnCrackQueueAddBoxAck result {0}", ack.Result));
            if (ack.Result == 0 &&
                !m_lbCrack.CrackQueueAddBox(ack.StoreItemIndex, ack.SuspendBoxItemIndex, ack.SuspendBoxItemInstanceId))
            {
                Debug.LogError(string.Format("OnCrackQueueAddBoxAck CrackQueueAddBox fail storeItemIndex={0}", ack.StoreItemIndex));
            }
            EventOnCrackQueueAddBoxAck?.Invoke(ack.Result, ack.SuspendBoxItemIndex);
        }

        /// <summary>
        /// On success the box leaves the queue and goes back to the item store at the index the
        /// server gave.
        /// </summary>
        public void OnCrackQueueRemoveBoxAck(CrackQueueRemoveBoxAck ack)
        {
            Debug.Log(string.Format("OnCrackQueueRemoveBoxAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbCrack.CrackQueueRemoveBox(ack.BoxItemIndex, ack.ResumeBoxItemIndex, ack.ResumeBoxItemInstanceId);
            }
            EventOnCrackQueueRemoveBoxAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// On success the real money is paid; the box's completion comes as its own notice.
        /// </summary>
        public void OnCrackSpeedUpByRealMoneyAck(CrackSpeedUpByRealMoneyAck ack)
        {
            Debug.Log(string.Format("OnCrackSpeedUpByRealMoneyAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbCrack.CrackSpeedUpByRealMoney(ack.RealMoneyCost);
            }
            EventOnCrackSpeedUpByRealMoneyAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// On success the cracked box is taken out of the store and the items it gave are added.
        /// </summary>
        public void OnCrackedBoxGetRewardAck(CrackedBoxGetRewardAck ack)
        {
            Debug.Log(string.Format("OnCrackedBoxGetRewardAck result {0}", ack.Result));
            var rewardList = new List<StoreItemUpdateInfo>();
            if (ack.Result == 0)
            {
                m_lbCrack.CrackedBoxGetReward(ack.BoxItemIndex);
                foreach (ProStoreItemUpdateInfo itemUpdate in ack.ItemUpdateList)
                {
                    StoreItemUpdateInfo updateInfo = CommonLogicUtil.Convert2StoreItemUpdateInfo(itemUpdate);
                    m_lbItemStore.UpdateItemByStoreItemInfo(updateInfo, LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                    rewardList.Add(updateInfo);
                }
            }
            EventOnCrackedBoxGetRewardAck?.Invoke(ack.Result, rewardList);
        }

        public void OnCrackCompleteNtf(CrackCompleteNtf ntf)
        {
            Debug.Log(string.Format("OnCrackCompleteNtf boxItemIndex {0}", ntf.BoxItemIndex));
            m_lbCrack.CrackCompleteNtf(ntf.BoxItemIndex);
            EventOnCrackCompleteNtf?.Invoke(ntf.BoxItemIndex);
        }
    }
}
