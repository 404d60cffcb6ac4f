/*
 * Keeps the client's copy of guild benefits and guild flagship hangars in step with the server.
 * Outgoing Send methods build protocol requests, often attaching item info read from the local
 * guild store so the request describes the state the client saw, and report whether the network
 * client accepted the message. Incoming handlers apply a server reply to m_lbGuild, and for
 * benefit claims also to m_lbItemStore and m_lbCharacter, only when Result is 0. Each handler then
 * raises its matching event whatever the result, so listeners always learn of the outcome. The
 * benefits list relies on a version number held in m_lbGuild, which both the list request and its
 * reply handler read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Protocol;
using EllaLio.Utils;
using UnityEngine.UI;
using UnityEngine.Rendering;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext,
        ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider,
        ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient,
        ILBPlayerContextDCProviderClient
    {

        #region LBGuild
        /// <summary>
        /// Raised after every benefit-claim reply, whether it succeeded or failed, and only after
        /// local item and currency state has been updated for a successful claim.
        /// </summary>
        public event Action<GuildBenefitsReceiveAck> EventOnGuildBenefitsReceiveAck;
        /// <summary>
        /// Raised after each benefits notification, once its benefits have already been added to
        /// m_lbGuild, so listeners read the updated state.
        /// </summary>
        public event Action<GuildBenefitsAvailableNtf> EventOnGuildBenefitsAvailableNtf;

        /// <summary>
        /// Adds newly available benefits to the local guild without touching any version or
        /// received state. A notification carrying one sovereignty benefit, two common benefits and
        /// no information-point benefits makes three AddBenefits calls, with the sovereignty
        /// benefit first.
        /// </summary>
        public void OnGuildBenefitsAvailableNtf(GuildBenefitsAvailableNtf msg)
        {
            Debug.Log("GuildBenefitsAvailableNtf received");

            // The sovereignty benefit is a single optional message and may be absent, while the
            // two lists below are iterated directly and may simply be empty.
            if (msg.BenefitsSovereignty != null)
            {
                m_lbGuild.AddBenefits(CommonLogicUtil.Convert2GuildSovereigntyBenefits(msg.BenefitsSovereignty));
            }
            foreach (var item in msg.CommonBenefitsList)
            {
                m_lbGuild.AddBenefits(CommonLogicUtil.Convert2GuildCommonBenefits(item));
            }
            foreach (var item in msg.InformationPointBenefitsList)
            {
                m_lbGuild.AddBenefits(CommonLogicUtil.Convert2GuildInformationPointBenefits(item));
            }

            if (EventOnGuildBenefitsAvailableNtf != null)
            {
                EventOnGuildBenefitsAvailableNtf(msg);
            }
        }

        /// <summary>
        /// Rebuilds the local benefits list only when the server's version differs from the one
        /// m_lbGuild reports for this user. With a local version of 5 and an ack of 5, nothing
        /// changes and only the listeners run; an ack of 6 replaces the list and stores 6.
        /// </summary>
        public void OnGuildBenefitsListAck(GuildBenefitsListAck ack)
        {
            Debug.Log(string.Format("OnGuildBenefitsListAck result {0}", ack.Result));

            if (ack.Result == 0)
            {
                // This is the same version SendBenefitsListReq puts into its request, so one
                // matching value keeps the cached list as it is.
                if (ack.BenefitsListVersion != m_lbGuild.GetFinalBenefitsListVersion(m_gameUserId))
                {
                    // 需要更新
                    List<GuildBenefitsInfoBase> infoList = new List<GuildBenefitsInfoBase>();


                    // The server reports "received" as a flag for this user alone, so the local
                    // record is rebuilt by adding only this user's id to each benefit's received
                    // list; no other users' ids come from this reply.
                    foreach (var item in ack.CommonBenefitsList)
                    {
                        GuildCommonBenefitsInfo info = CommonLogicUtil.Convert2GuildCommonBenefits(item);
                        if (item.IsReceived)
                        {
                            info.m_receivedGameUserIdList.Add(m_gameUserId);
                        }
                        infoList.Add(info);
                    }
                    foreach (var item in ack.InformationPointBenefitsList)
                    {
                        GuildInformationPointBenefitsInfo info = CommonLogicUtil.Convert2GuildInformationPointBenefits(item);
                        if (item.IsReceived)
                        {
                            info.m_receivedGameUserIdList.Add(m_gameUserId);
                        }
                        infoList.Add(info);
                    }

                    // The sovereignty benefit, if present, goes last, after the common and
                    // information-point entries, and follows the same received-flag rule.
                    if (ack.BenefitsSovereignty != null)
                    {
                        GuildSovereigntyBenefitsInfo info = CommonLogicUtil.Convert2GuildSovereigntyBenefits(ack.BenefitsSovereignty);
                        if (ack.BenefitsSovereignty.IsReceived)
                        {
                            info.m_receivedGameUserIdList.Add(m_gameUserId);
                        }
                        infoList.Add(info);
                    }

                    // The whole list is handed over in one call together with the new version, so
                    // the list and its version are stored as a pair.
                    m_lbGuild.RefreshBenefitsList(infoList, ack.BenefitsListVersion, m_gameUserId);
                }
            }
            // The listener runs on every reply, including failed results and unchanged versions,
            // so callers cannot assume the list changed.
            if (m_eventOnGuildBenefitsListAck != null)
            {
                m_eventOnGuildBenefitsListAck(ack);
            }
        }

        /// <summary>
        /// Applies a successful benefit claim in three steps: the benefit is marked received for
        /// this user, then the granted store items are applied, then the currency changes.
        /// </summary>
        public void OnGuildBenefitsReceiveAck(GuildBenefitsReceiveAck ack)
        {
            Debug.Log(string.Format("OnGuildBenefitsReceivedAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbGuild.ReceiveBenefits(ack.BenefitsInstanceId, m_gameUserId);
                foreach (var storeItemUpdateInfo in ack.StoreItemUpdateList)
                {
                    // Every item change from the claim goes through the store with the GetNewItem
                    // reason, so the store treats these entries as newly gained items.
                    m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(storeItemUpdateInfo),
                        LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }
                foreach(var currencyUpdateInfo in ack.CurrencyUpdateList)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyUpdateInfo));
                }
            }
            // Fires for both success and failure. On failure, none of the local state above has
            // been touched.
            if (EventOnGuildBenefitsReceiveAck != null)
            {
                EventOnGuildBenefitsReceiveAck(ack);
            }
        }

        /// <summary>
        /// Requests the benefits list while sending the version this client already holds; the
        /// reply handler compares the returned version against this same value to decide whether to
        /// rebuild.
        /// </summary>
        public bool SendBenefitsListReq()
        {
            GuildBenefitsListReq req = new GuildBenefitsListReq
            {
                BenefitsListVersion = m_lbGuild.GetFinalBenefitsListVersion(m_gameUserId),
            };

            // A false return means the network client did not accept the message; nothing is
            // retried here and the caller decides what to do.
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage send SendBenefitsListReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a claim request for one benefit instance and, when that benefit is known locally,
        /// attaches its item list converted to protocol form.
        /// </summary>
        public bool SendGuildBenefitsReceiveReq(ulong benefitsInstanceId)
        {
            GuildBenefitsReceiveReq req = new GuildBenefitsReceiveReq
            {
                BenefitsInstanceId = benefitsInstanceId,              
            };
            GuildBenefitsInfoBase userItemList = m_lbGuild.GetBenefits(benefitsInstanceId);
            // If the benefit is not in the local guild data, the request is still sent with only
            // the instance id and an empty item list.
            if (null != userItemList)
            {
                req.ItemList.AddRange(CommonLogicUtil.Convert2ProSimpleItemInfoWithCountList(userItemList.m_itemList));
            }
   
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage send GuildBenefitsListReq fail");
                return false;
            }

            return true;
        }
        #endregion

        #region LBGuildFlagShip
        /// <summary>
        /// Asks for the detail of one hangar, passing the version info the caller supplies; the
        /// reply is applied by OnGuildFlagShipHangarDetailInfoAck.
        /// </summary>
        public bool SendGuildFlagShipHangarDetialInfoReq(ProGuildFlagShipHangarVersionInfo versionInfo)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarDetialInfoReq"));
            var req = new GuildFlagShipHangarDetialInfoReq();
            req.HangarVersionInfo = versionInfo;
            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarDetialInfoReq fail");
            }

            return result;
        }

        /// <summary>
        /// Batch form of the detail request. All supplied version infos are copied into one
        /// message, and the reply updates each returned hangar in turn.
        /// </summary>
        public bool SendGuildFlagShipHangarListReq(List<ProGuildFlagShipHangarVersionInfo> versionInfoList)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarListReq"));
            var req = new GuildFlagShipHangarListReq();
            req.HangarVersionInfoList.AddRange(versionInfoList);
            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarListReq fail");
            }

            return result;
        }

        /// <summary>
        /// Asks to lock or unlock the hangar. The local lock owner changes only when the reply
        /// arrives, not when this request is sent.
        /// </summary>
        public bool SendGuildFlagShipHangarLockingReq(bool isLocked)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarLockingReq"));
            var req = new GuildFlagShipHangarLockingReq();
            req.IsLocked = isLocked;

            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarLockingReq fail");
            }

            return result;
        }

        /// <summary>
        /// Asks to unpack a packed ship from the guild item store into a hangar slot. The packed
        /// item's info is looked up by the same store index, so the index must refer to the ship
        /// item at the time of sending.
        /// </summary>
        public bool SendGuildFlagShipHangarUnpackShipReq(ulong hangarInsId, int hangarShipIndex, int shipItemStoreIndex)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarUnpackShipReq"));
            var req = new GuildFlagShipHangarUnpackShipReq();
            req.InstanceId = hangarInsId;
            req.HangarShipIndex = hangarShipIndex;
            req.ShipSrcItemStoreIndex = shipItemStoreIndex;
            req.ShipPackedItemInfo = this.GetProItemInfoFromGuildByStoreItemIndex(shipItemStoreIndex);
            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarUnpackShipReq fail");
            }

            return result;
        }

        /// <summary>
        /// The reverse of unpacking: the ship at the given hangar index is described by the store
        /// item at shipItemStoreIndex, and both the index and its looked-up info go into the
        /// request.
        /// </summary>
        public bool SendGuildFlagShipHangarPackShipReq(ulong hangarInsId, int hangarShipIndex, int shipItemStoreIndex)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarPackShipReq"));
            var req = new GuildFlagShipHangarPackShipReq();
            req.InstanceId = hangarInsId;
            req.HangarShipIndex = hangarShipIndex;
            req.HangarShipItemIndex = shipItemStoreIndex;
            req.HangarShipItemInfo = this.GetProItemInfoFromGuildByStoreItemIndex(shipItemStoreIndex);
            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarPackShipReq fail");
            }

            return result;
        }

        /// <summary>
        /// Fits a module into a ship slot. The request carries the ship's store item and the
        /// module's store item, each with its looked-up info, plus the item currently in the slot
        /// when one is given.
        /// </summary>
        public bool SendGuildFlagShipHangarShipAddModuleEquip2SlotReq(ulong hangarInsId, int hangarShipIndex, int hangarShipStoreItemIndex, 
            int equipSlotIndex, int srcEquipItemIndex, int currEquipItemIndex = -1)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarShipAddModuleEquip2SlotReq"));
            var req = new GuildFlagShipHangarShipAddModuleEquip2SlotReq();
            req.InstanceId = hangarInsId;
            req.HangarShipIndex = hangarShipIndex;
            req.EquipSlotIndex = equipSlotIndex;
            req.HangarShipItemIndex = hangarShipStoreItemIndex;
            req.HangarShipItemInfo = this.GetProItemInfoFromGuildByStoreItemIndex(hangarShipStoreItemIndex);
            req.SrcEquipItemIndex = srcEquipItemIndex;
            req.SrcEquipItemInfo = this.GetProItemInfoFromGuildByStoreItemIndex(srcEquipItemIndex);
            // Only a non-negative index fills the current-equip fields. With the default of -1 they
            // stay unset and the request describes an empty slot.
            if (currEquipItemIndex >= 0)
            {
                req.CurrEquipItemIndex = currEquipItemIndex;
                req.CurrEquipItemInfo = this.GetProItemInfoFromGuildByStoreItemIndex(currEquipItemIndex);
            }

            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarShipAddModuleEquip2SlotReq fail");
            }

            return result;
        }

        /// <summary>
        /// Takes a module out of a ship slot. The ship and the equipped module are both identified
        /// by store index along with their looked-up info.
        /// </summary>
        public bool SendGuildFlagShipHangarShipRemoveModuleEquip2SlotReq(ulong hangarInsId, int hangarShipIndex, int hangarShipStoreItemIndex, 
            int equipSlotIndex, int equipItemStoreIndex)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarShipRemoveModuleEquip2SlotReq"));
            var req = new GuildFlagShipHangarShipRemoveModuleEquip2SlotReq();
            req.InstanceId = hangarInsId;
            req.HangarShipIndex = hangarShipIndex;
            req.EquipSlotIndex = equipSlotIndex;
            req.HangarShipItemIndex = hangarShipStoreItemIndex;
            req.HangarShipItemInfo = this.GetProItemInfoFromGuildByStoreItemIndex(hangarShipStoreItemIndex);
            req.EquipItemStoreIndex = equipItemStoreIndex;
            req.EquipItemInfo = this.GetProItemInfoFromGuildByStoreItemIndex(equipItemStoreIndex);

            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarShipRemoveModuleEquip2SlotReq fail");
            }

            return result;
        }

        /// <summary>
        /// Sends every fuel entry for one hangar in a single request. An empty list still produces
        /// a request.
        /// </summary>
        public bool SendGuildFlagShipHangarShipSupplementFuelReq(ulong hangarInsId, List<ProGuildFlagShipHangarShipSupplementFuelInfo> fuelSupplementInfoList)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarShipSupplementFuelReq"));
            var req = new GuildFlagShipHangarShipSupplementFuelReq();
            req.InstanceId = hangarInsId;
            req.HangarShipSupplementFuelInfoList.AddRange(fuelSupplementInfoList);
            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarShipSupplementFuelReq fail");
            }
            return result;
        }

        /// <summary>
        /// Asks to register the current player as captain of the ship at the given hangar index.
        /// </summary>
        public bool SendGuildFlagShipHangarShipCaptainRegisterReq(ulong hangarInsId, int hangarShipIndex)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarShipCaptainRegisterReq"));
            var req = new GuildFlagShipHangarShipCaptainRegisterReq();
            req.InstanceId = hangarInsId;
            req.HangarShipIndex = hangarShipIndex;

            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarShipCaptainRegisterReq fail");
            }

            return result;
        }

        /// <summary>
        /// Asks to undo the captain registration for the ship at the given hangar index.
        /// </summary>
        public bool SendGuildFlagShipHangarShipCaptainUnregisterReq(ulong hangarInsId, int hangarShipIndex)
        {
            Debug.Log(string.Format("SendGuildFlagShipHangarShipCaptainUnregisterReq"));
            var req = new GuildFlagShipHangarShipCaptainUnregisterReq();
            req.InstanceId = hangarInsId;
            req.HangarShipIndex = hangarShipIndex;

            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarShipCaptainUnregisterReq fail");
            }

            return result;
        }

        /// <summary>
        /// Sends the new ship name exactly as given, with no length or content check on the client
        /// side.
        /// </summary>
        public bool SendGuildFlagShipRenameReq(ulong hangarInsId, int hangarShipIndex, string name)
        {
            Debug.Log(string.Format("SendGuildFlagShipRenameReq"));
            var req = new GuildFlagShipRenameReq();
            req.InstanceId = hangarInsId;
            req.HangarShipIndex = hangarShipIndex;
            req.ShipName = name;

            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipRenameReq fail");
            }

            return result;
        }

        /// <summary>
        /// Requests operation log entries. The default latestSeqId of 0 is sent as is when the
        /// caller has no sequence id to pass.
        /// </summary>
        public bool SendGuildFlagShipOptLogInfoReq(uint latestSeqId = 0)
        {
            Debug.Log(string.Format("SendGuildFlagShipOptLogInfoReq"));
            var req = new GuildFlagShipOptLogInfoReq();
            req.LatestSeqId = latestSeqId;

            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipOptLogInfoReq fail");
            }

            return result;
        }

        /// <summary>
        /// Request with no parameters.
        /// </summary>
        public bool SendGuildFlagShipHangarSimpleInfoReq()
        {
            Debug.Log("SendGuildFlagShipHangarSimpleInfoReq");
            var req = new GuildFlagShipHangarSimpleInfoReq();

            var result = m_networkClient.SendMessage(req);
            if (result == false)
            {
                Debug.LogError("SendMessage SendGuildFlagShipHangarSimpleInfoReq fail");
            }

            return result;
        }

        /// <summary>
        /// A successful reply adds the hangar or updates it in place, along with the user id of its
        /// lock owner.
        /// </summary>
        private void OnGuildFlagShipHangarDetailInfoAck(GuildFlagShipHangarDetailInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarDetailInfoAck msg.Result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbGuild.AddOrUpdateGuildFlagShipHangarInfo(ack.HangarDetailInfo, ack.HangarLockMasterUserId);
            }
            if (EventOnGuildFlagShipHangarDetailInfoAck != null)
            {
                EventOnGuildFlagShipHangarDetailInfoAck(ack.Result);
            }
        }

        /// <summary>
        /// All hangars in a successful reply are stored with the same lock-owner id, since the
        /// reply carries only one.
        /// </summary>
        private void OnGuildFlagShipHangarListAck(GuildFlagShipHangarListAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarListReq msg.Result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                foreach (var detail in ack.HangarDetailInfoList)
                {
                    m_lbGuild.AddOrUpdateGuildFlagShipHangarInfo(detail, ack.HangarLockMasterUserId);
                }
            }
            if (EventOnGuildFlagShipHangarListAck != null)
            {
                EventOnGuildFlagShipHangarListAck(ack.Result);
            }
        }

        /// <summary>
        /// On success, the lock owner becomes this player when the reply says locked and null when
        /// it says unlocked, so the client records only its own lock changes.
        /// </summary>
        private void OnGuildFlagShipHangarLockingAck(GuildFlagShipHangarLockingAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarLockingAck msg.Result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                // The lock owner is taken from the reply's IsLocked value, not from the value
                // originally sent in the request.
                m_lbGuild.UpdateFlagShipHangarLockMaster(ack.IsLocked ? m_gameUserId : null);
            }
            if (EventOnGuildFlagShipHangarLockingAck != null)
            {
                EventOnGuildFlagShipHangarLockingAck(ack.Result);
            }
        }

        /// <summary>
        /// On success, the packed ship item leaves the store and becomes a hangar ship, stamped
        /// with the current server time.
        /// </summary>
        private void OnGuildFlagShipHangarUnpackShipAck(GuildFlagShipHangarUnpackShipAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarUnpackShipAck msg.Result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                // If the local update fails, it is only logged; the event below still reports the
                // server's success result, so local state may differ until the next hangar
                // refresh.
                if (!m_lbGuild.UnpackFlagShipFromItemStore(ack.InstanceId, ack.ShipSrcItemInsId, ack.HangarShipIndex, 
                    ack.ShipUnpackedItemInsId, ack.UnpackedItemIndex, this.GetCurrServerTime()))
                {
                    Debug.LogError(string.Format("OnGuildFlagShipHangarUnpackShipAck failed!, UnpackShipFromItemStore return false"));
                }
            }
            if (EventOnGuildFlagShipHangarUnpackShipAck != null)
            {
                EventOnGuildFlagShipHangarUnpackShipAck(ack.Result);
            }
        }

        /// <summary>
        /// On success, the hangar ship is turned back into a store item using the indices, ids and
        /// equipment returned by the server.
        /// </summary>
        private void OnGuildFlagShipHangarPackShipAck(GuildFlagShipHangarPackShipAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarPackShipAck msg.Result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                LBStoreItem packedItem;
                // As with unpacking, a local failure is only logged and listeners still receive
                // the server result.
                if (!m_lbGuild.PackFlagShipToItemStore(ack.InstanceId, ack.HangarShipIndex, 
                    ack.ShipItemIndex, ack.ShipItemInsId, ack.ShipEquips, out packedItem))
                {
                    Debug.LogError(string.Format("OnGuildFlagShipHangarPackShipAck failed!, PackShipToItemStore return false"));
                }
            }
            if (EventOnGuildFlagShipHangarPackShipAck != null)
            {
                EventOnGuildFlagShipHangarPackShipAck(ack.Result);
            }
        }

        /// <summary>
        /// The event also carries a flag set by the guild logic. It stays false when the server
        /// result is not 0 or when the guild logic leaves it false.
        /// </summary>
        private void OnGuildFlagShipHangarShipAddModuleEquip2SlotAck(GuildFlagShipHangarShipAddModuleEquip2SlotAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarShipAddModuleEquip2SlotAck msg.Result = {0}", ack.Result));
            var isSrcEquppted = false;
            if (ack.Result == 0)
            {
                if (!m_lbGuild.SetFlagShipModuleEquipToShip(ack, out isSrcEquppted))
                {
                    Debug.LogError(string.Format("OnGuildFlagShipHangarShipAddModuleEquip2SlotAck failed!, SetFlagShipModuleEquipToShip return false"));
                }
            }
            if (EventOnGuildFlagShipHangarShipAddModuleEquip2SlotAck != null)
            {
                EventOnGuildFlagShipHangarShipAddModuleEquip2SlotAck(ack.Result, isSrcEquppted);
            }
        }

        /// <summary>
        /// Mirrors the add-module handler. The flag passed to listeners comes from
        /// RemoveFlagShipModuleEquipFromShip and is false whenever the server result is not 0.
        /// </summary>
        private void OnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck(GuildFlagShipHangarShipRemoveModuleEquip2SlotAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck msg.Result = {0}", ack.Result));
            var isUnequppted = false;
            if (ack.Result == 0)
            {
                if (!m_lbGuild.RemoveFlagShipModuleEquipFromShip(ack, out isUnequppted))
                {
                    Debug.LogError(string.Format("OnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck failed!, RemoveFlagShipModuleEquipFromShip return false"));
                }
            }
            if (EventOnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck != null)
            {
                EventOnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck(ack.Result, isUnequppted);
            }
        }
        #endregion
    }
}
