/*
 * Starts a development project and applies the server's resulting item and currency changes. The
 * request converts each given item to its protocol form before sending. On a successful ack,
 * deleted or changed items are applied first with the Default reason, then added items with
 * GetNewItem, then currency updates through m_lbCharacter. The added items are also collected and
 * passed to EventOnDevelopmentProjectStartAck together with the result and the project id.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        public event Action<int> EventOnDelegateMissionCancelByPlayer;
        public event Action<ulong> EventOnDelegateMissionStateUpdate;
        public event Action<ulong, PlayerSimpleInfo> EventOnDelegateMissionInvasionStart;
        public event Action<ulong, PlayerSimpleInfo> EventOnDelegateMissionInvasionCancel;
        public event Action<ulong, PlayerSimpleInfo> EventOnDelegateMissionInvasionComplete;
        public event Action<int, List<ItemInfo>> EventOnDelegateMissionBalance;

        public bool SendDevelopmentProjectStartReq(int projectId, List<ItemInfo> itemList)
        {
            Debug.Log($"SendMessage send SendDevelopmentProjectStartReq, projectId:{projectId}");
            var reqMsg = new DevelopmentProjectStartReq();
            reqMsg.ProjectID = projectId;
            // An empty list sends the request with no items; a null list throws here.
            foreach (ItemInfo item in itemList)
            {
                reqMsg.ItemInfos.Add(CommonLogicUtil.Convert2ProItemInfo(item));
            }
            var ret = m_networkClient.SendMessage(reqMsg);
            if (!ret)
            {
                Debug.LogError($"SendMessage send DevelopmentProjectStartReq fail");
                return false;
            }
            return true;
        }

        public void OnDevelopmentProjectStartAck(DevelopmentProjectStartAck ack)
        {
            Debug.Log($"OnDevelopmentProjectStartAck msg.Result == {ack.Result}");
            // Created before the result check, so a failed ack still reports an empty, non-null
            // list to listeners.
            List<StoreItemUpdateInfo> additionItems = new List<StoreItemUpdateInfo>();
            if (ack.Result != 0)
            {
                Debug.LogError($"OnDevelopmentProjectStartAck error : msg.Result == {ack.Result}");
            }
            else
            {
                foreach (var delupdateInfo in ack.DelUpdateItemInfos)
                {
                    // Deletions and updates use the Default reason; only the additions below use
                    // GetNewItem and are reported to listeners.
                    m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(delupdateInfo), LogicBlockItemStoreClient.ItemUpdateReason.Default);
                }
                foreach (var updateInfo in ack.AddUpdateItemInfos)
                {
                    var addupdateInfo = CommonLogicUtil.Convert2StoreItemUpdateInfo(updateInfo);
                    m_lbItemStore.UpdateItemByStoreItemInfo(addupdateInfo, LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                    additionItems.Add(addupdateInfo);
                }
                foreach (var currencyInfo in ack.CurrencyUpdateInfo)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyInfo));
                }
            }
            // The project id comes from the ack, not from the earlier request.
            EventOnDevelopmentProjectStartAck?.Invoke(ack.Result, ack.ProjectID, additionItems);
        }

        #region Event
        public event Action<int /*result*/, int /*ProjectID*/, List<StoreItemUpdateInfo>> EventOnDevelopmentProjectStartAck;
        #endregion
    }
}
