/*
 * Applies the server's replies about hired captains to the local hired-captain management and
 * passes the outcome on through public events. Each acknowledgement handler compares the result
 * code with ProErrorCode.Success and changes local state only on success. It then raises its event
 * with the code, so failures reach subscribers as well. A success reply that names a captain
 * missing locally returns early and raises no event. Notification handlers carry no result code
 * and apply their data directly, with protocol feat records converted to IdLevelInfo through
 * CommonLogicUtil first. Two send methods build requests and report whether the network client
 * accepted them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        //HiredCaptainSetCurrShipAck
        private void OnHiredCaptainSetCurrShipAck(HiredCaptainSetCurrShipAck ack)
        {
            Debug.Log(string.Format("OnHiredCaptainSetCurrShipAck msg.Result == {0} CaptainInstanceId == {1} CaptainShipId == {2}",
                ack.Result, ack.CaptainInstanceId, ack.CaptainShipId));
            // A failure code is only logged here; local state stays as it was, but the event below
            // still fires so that listeners receive the error code.
            if (ack.Result != (int)ProErrorCode.Success)
            {
                Debug.LogError(string.Format("OnHiredCaptainSetCurrShipAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                // Local state follows the server: the captain and ship ids come from the ack
                // itself and are applied only after the server has confirmed success.
                m_lbHiredCaptainManagement.SetCurrShip(ack.CaptainInstanceId, ack.CaptainShipId);
            }
            // Raised for both success and failure, so subscribers must check the int argument. The
            // null check avoids a NullReferenceException when nobody has subscribed.
            if (EventOnHiredCaptainSetCurrShipAck != null)
            {
                EventOnHiredCaptainSetCurrShipAck(ack.Result);
            }
        }
        
        //HiredCaptainUnlockShipAck
        private void OnHiredCaptainUnlockShipAck(HiredCaptainUnlockShipAck ack)
        {
            Debug.Log(string.Format("OnHiredCaptainUnlockShipAck msg.Result == {0} CaptainInstanceId == {1} CaptainShipId == {2}", ack.Result, ack.CaptainInstanceId, ack.CaptainShipId));
            if (ack.Result != (int)ProErrorCode.Success)
            {
                Debug.LogError(string.Format("OnHiredCaptainUnlockShipAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                // This is the same pattern as setting the current ship: the ship is unlocked
                // locally only after the server reports success.
                m_lbHiredCaptainManagement.UnlockShip(ack.CaptainInstanceId, ack.CaptainShipId);
            }
            if(EventOnHiredCaptainUnlockShipAck != null)
            {
                EventOnHiredCaptainUnlockShipAck(ack.Result);
            }
        }
        
        //HiredCaptainRepairShipAck
        private void OnHiredCaptainRepairShipAck(HiredCaptainRepairShipAck ack)
        {
            Debug.Log(string.Format("OnHiredCaptainRepairShipAck msg.Result == {0} CaptainInstanceId == {1} CaptainShipId == {2}",
                ack.Result, ack.CaptainInstanceId, ack.CaptainShipId));
            if (ack.Result != (int)ProErrorCode.Success)
            {
                Debug.LogError(string.Format("OnHiredCaptainRepairShipAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                m_lbHiredCaptainManagement.RepairShip(ack.CaptainInstanceId, ack.CaptainShipId);
            }
            if (EventOnHiredCaptainRepairShipAck != null)
            {
                EventOnHiredCaptainRepairShipAck(ack.Result);
            }
        }
        
        //HiredCaptainLevelUpNtf
        private void OnHiredCaptainLevelUpNtf(HiredCaptainLevelUpNtf ntf)
        {
            Debug.Log(string.Format("OnHiredCaptainLevelUpNtf msg.CaptainInstanceId == {0}, msg.Level == {1}",ntf.CaptainInstanceId,ntf.Level));
            // Unlike the ack handlers, a notification carries no result code; a level-up for an
            // instance id unknown to the local management is logged and dropped.
            LBStaticHiredCaptain captain = GetLBHiredCaptainManagement()
                .GetCaptainByInstanceId(ntf.CaptainInstanceId);
            if (captain == null)
            {
                Debug.LogError(string.Format("OnHiredCaptainLevelUpNtf error : cannot find captain by instanceId :{0}", ntf.CaptainInstanceId));
                return;
            }
            // The captain's current addition feats are copied into a new list before the sync. The
            // listener therefore gets the pre-level-up set, whatever the sync does to the
            // captain's own list.
            List<LBNpcCaptainFeats> newfeats = new List<LBNpcCaptainFeats>();
            newfeats.AddRange(captain.GetAdditionFeats());
            
            List<LBNpcCaptainFeats> newAdditionFeats = null;
            List<LBNpcCaptainFeats> newInnateFeats = null;
            List<IdLevelInfo> additionFeatsList = new List<IdLevelInfo>();
            // Each protocol record is converted one by one. An empty AdditionFeats gives an empty
            // list, and the sync below still runs with it.
            foreach (ProIdLevelInfo pro in ntf.AdditionFeats)
            {
                additionFeatsList.Add(CommonLogicUtil.Convert2IdLevelInfo(pro));
            }
            // OnSyncCaptainFeats fills both out lists. Together with the snapshot they let
            // listeners compare feats before and after the level-up.
            m_lbHiredCaptainManagement.OnSyncCaptainFeats(ntf.CaptainInstanceId, additionFeatsList,out newAdditionFeats,out newInnateFeats);
            if (EventOnHiredCaptainLevelUpNtf != null)
            {
                // ntf.Level is only forwarded to listeners here. This method writes no level into
                // the local captain itself.
                EventOnHiredCaptainLevelUpNtf(ntf.CaptainInstanceId, ntf.Level, newfeats, newAdditionFeats, newInnateFeats);
            }
        }
        
        //HiredCaptainAddExpByItemAck
        private void OnHiredCaptainAddExpByItemAck(HiredCaptainAddExpByItemAck ack)
        {
            // This stays 0 on failure. For example, a failed ack is reported as (result, id,
            // ExpAdd, 0), so listeners see no level gain.
            int upLevel = 0;
            if (ack.Result != (int)ProErrorCode.Success)
            {
                Debug.LogError(string.Format("OnHiredCaptainAddExpByItemAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                LBStaticHiredCaptain curCaptain = m_lbHiredCaptainManagement.GetCaptainByInstanceId(ack.CaptainInstanceId);
                if(curCaptain == null)
                {
                    Debug.LogError(string.Format("OnHiredCaptainAddExpByItemAck error : cannot find captain by instanceId :{0}", ack.CaptainInstanceId));
                    // Returning here skips both the log below and the event, so listeners get no
                    // reply when the captain is unknown locally.
                    return;
                }
                // Experience is applied locally from the item id and count. ack.ExpAdd is only
                // logged and forwarded, and the returned level gain is reported to the event.
                upLevel = m_lbHiredCaptainManagement
                    .AddExp2CaptainByItem(curCaptain, ack.ItemId, ack.ItemCount);
            }
            Debug.Log(string.Format("OnHiredCaptainAddExpByItemAck msg.Result == {0} CaptainInstanceId == {1} ExpAdd == {2} upLevel == {3}", ack.Result, ack.CaptainInstanceId, ack.ExpAdd, upLevel));
            if (EventOnHiredCaptainAddExpByItemAck != null)
            {
                EventOnHiredCaptainAddExpByItemAck(ack.Result, ack.CaptainInstanceId, ack.ExpAdd, upLevel);
            }
        }

        public event Action<int, ulong> EventOnHiredCaptinAddAck;

        public event Action<int> EventOnHiredCaptainSetCurrShipAck;

        public event Action<int> EventOnHiredCaptainUnlockShipAck;

        public event Action<int> EventOnHiredCaptainRepairShipAck;

        public event CaptainLevelUpDelegate EventOnHiredCaptainLevelUpNtf;

        public event Action<int, ulong, int, int> EventOnHiredCaptainAddExpByItemAck;

        //HiredCaptainLearnFeatsBookAck
        private void OnHiredCaptainLearnFeatsBookAck(HiredCaptainLearnFeatsBookAck ack)
        {
            Debug.Log(string.Format("HiredCaptainLearnFeatsBookAck msg.Result == {0} CaptainInstanceId == {1}",ack.Result, ack.CaptainInstanceId));
            // All three lists stay null unless the ack succeeds and the captain is found, so
            // subscribers must accept null lists for a failure code.
            List<LBNpcCaptainFeats> currFeatsList = null;
            List<LBNpcCaptainFeats> newAddtionFeats = null;
            List<LBNpcCaptainFeats> newInBornFeats = null;
            
            if (ack.Result != (int)ProErrorCode.Success)
            {
                Debug.LogError(string.Format("HiredCaptainLearnFeatsBookAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                LBStaticHiredCaptain curCaptain = m_lbHiredCaptainManagement.GetCaptainByInstanceId(ack.CaptainInstanceId);
                if(curCaptain == null)
                {
                    Debug.LogError(string.Format("OnHiredCaptainAddExpByItemAck error : cannot find captain by instanceId :{0}", ack.CaptainInstanceId));
                    return;
                }
                // The captain's feats are copied before LearnFeatsBook runs, so the event can show
                // the feats as they were before the book was learned.
                currFeatsList = new List<LBNpcCaptainFeats>();
                currFeatsList.AddRange(curCaptain.GetAdditionFeats());
                List<IdLevelInfo> additionFeatsList = new List<IdLevelInfo>();
                foreach (ProIdLevelInfo pro in ack.AdditionFeats)
                {
                    additionFeatsList.Add(CommonLogicUtil.Convert2IdLevelInfo(pro));
                }
                // The book is identified by its item index from the ack. The server's resulting
                // addition feats are passed in, and the newly gained addition and innate feats
                // come back through the out lists.
                m_lbHiredCaptainManagement.LearnFeatsBook(curCaptain, ack.FeatsBookItemIndex,additionFeatsList,out newAddtionFeats,out newInBornFeats);
            }
            if(EventOnHiredCaptainLearnFeatsBookAck != null)
            {
                EventOnHiredCaptainLearnFeatsBookAck(ack.Result, currFeatsList, newAddtionFeats, newInBornFeats);
            }
        }
        public event Action<int, List<LBNpcCaptainFeats>,List<LBNpcCaptainFeats>,List<LBNpcCaptainFeats>> EventOnHiredCaptainLearnFeatsBookAck;

        //HiredCaptainRetireAck
        private void OnHiredCaptainRetireAck(HiredCaptainRetireAck ack)
        {
            Debug.Log(string.Format("OnHiredCaptainRetireAck msg.Result == {0} CaptainInstanceId == {1}",ack.Result,ack.CaptainInstanceId));
            // The captain is looked up before the result check. On failure the event still
            // receives whatever the lookup returned, which may be null. On success the lookup runs
            // before CaptainRetire, so listeners get the object as it was found beforehand.
            LBStaticHiredCaptain captain = m_lbHiredCaptainManagement
                .GetCaptainByInstanceId(ack.CaptainInstanceId);
            // The list stays empty on failure. On success it holds every converted item update
            // from the ack, in ack order.
            List<StoreItemUpdateInfo> newStoreItemList = new List<StoreItemUpdateInfo>();
            if (ack.Result != (int)ProErrorCode.Success)
            {
                Debug.LogError(string.Format("OnHiredCaptainRetireAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                if(captain == null)
                {
                    Debug.LogError(string.Format("OnHiredCaptainAddExpByItemAck error : cannot find captain by instanceId :{0}", ack.CaptainInstanceId));
                    return;
                }
                m_lbHiredCaptainManagement.CaptainRetire(captain);
                foreach (ProStoreItemUpdateInfo pro in ack.UpdateItemList)
                {
                    StoreItemUpdateInfo newItem = CommonLogicUtil.Convert2StoreItemUpdateInfo(pro);
                    // Each update is applied to the item store with the Default reason. It is also
                    // kept in the list so that listeners can show what retiring the captain
                    // returned.
                    m_lbItemStore.UpdateItemByStoreItemInfo(newItem, LogicBlockItemStoreClient.ItemUpdateReason.Default);
                    newStoreItemList.Add(newItem);
                }
            }
            if(EventOnHiredCaptainRetireAck != null)
            {
                EventOnHiredCaptainRetireAck (ack.Result, captain, newStoreItemList);
            }
        }
        public event Action<int, LBStaticHiredCaptain, List<StoreItemUpdateInfo>> EventOnHiredCaptainRetireAck;
        private void OnHiredCaptainSetWingManAck(HiredCaptainWingManSetAck ack)
        {
            if (ack.Result != (int)ProErrorCode.Success)
            {
                Debug.LogError(string.Format("OnHiredCaptainSetWingManAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                // The source index, destination index and captain id from the ack are passed
                // through unchanged, and only on success.
                m_lbHiredCaptainManagement.CaptainWingManSet(ack.SrcIndex,ack.DestIndex,ack.CaptainInstanceId);
            }
            if (EventOnHiredCaptainSetWingManAck != null)
            {
                EventOnHiredCaptainSetWingManAck(ack.Result);
            }
        }
        public event Action<int> EventOnHiredCaptainSetWingManAck;
        private void OnHiredCaptainWingManReturnNtf (HiredCaptainWingManReturnNtf ntf)
        {
            // A notification has no result code, so the wing ship return, including whether the
            // ship was destroyed, is applied without any check.
            m_lbHiredCaptainManagement.CaptainWingShipReturn (ntf.CaptainInstanceId, ntf.IsDestroy);
            if(EventOnHiredCaptainWingManReturnNtf != null)
            {
                // The event has no arguments, so listeners must read the updated state back from
                // the hired-captain management.
                EventOnHiredCaptainWingManReturnNtf();
            }
        }
        public event Action EventOnHiredCaptainWingManReturnNtf;
        private void OnHiredCaptainFeatsUpdateNtf(HiredCaptainFeatsUpdateNtf ntf)
        {
            Debug.Log(string.Format("OnHiredCaptainFeatsUpdateNtf msg.CaptainInstanceId == {0}",ntf.CaptainInstanceId));
            List<IdLevelInfo> addtionFeatsList = new List<IdLevelInfo>();
            List<IdLevelInfo> inBornFeatsList = new List<IdLevelInfo>();
            foreach (ProIdLevelInfo pro in ntf.AdditionFeats)
            {
                addtionFeatsList.Add(CommonLogicUtil.Convert2IdLevelInfo(pro));
            }
            foreach (ProIdLevelInfo pro in ntf.InBornFeats)
            {
                inBornFeatsList.Add(CommonLogicUtil.Convert2IdLevelInfo(pro));
            }
            // Both converted lists go to management in one call. An empty list in the notification
            // is passed on as an empty list, not skipped.
            m_lbHiredCaptainManagement.CaptainInitAndAdditionFeatsUpdate(ntf.CaptainInstanceId, addtionFeatsList, inBornFeatsList);
            if(EventOnHiredCaptainFeatsUpdateNtf != null)
            {
                // Only the instance id is sent, so listeners must look up the captain to see its
                // updated feats.
                EventOnHiredCaptainFeatsUpdateNtf(ntf.CaptainInstanceId);
            }
        }

        public event Action<ulong> EventOnHiredCaptainFeatsUpdateNtf;
        
        //GetSolarSystemPlayerListReq
        public bool SendGetSolarSystemPlayerListReq(int startIndex)
        {
            SolarSystemPlayerListReq req = new SolarSystemPlayerListReq();
            // The request carries only the start index given by the caller.
            req.StartIndex = startIndex;
            bool ret = m_networkClient.SendMessage(req);
            // The return value only tells whether the network client accepted the message. Any
            // reply is handled elsewhere.
            if (ret == false)
            {
                Debug.LogError("SendMessage send GetSolarSystemPlayerListReq fail");
                return false;
            }
            return true;
        }

        //CharactorObserveReq
        public bool SendCharactorObserveReq(string gameUserID)
        {
            Debug.Log(string.Format("SendCharactorObserveReq gameUserID = {0}", gameUserID));

            CharactorObserveReq req = new CharactorObserveReq();
            // The id is placed in the request as given, with no check for null or empty.
            req.DestGameUserId = gameUserID;
            // As with the player list request, false means the network client refused the message.
            // The failure is logged and nothing is retried.
            bool ret = m_networkClient.SendMessage(req);
            if (ret == false)
            {
                Debug.LogError("SendMessage send SendCharactorObserveReq fail");
                return false;
            }
            return true;
        }
    }
}
