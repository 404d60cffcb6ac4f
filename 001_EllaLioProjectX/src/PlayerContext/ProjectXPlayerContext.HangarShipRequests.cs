/*
 * Builds and sends client requests for hangar ships, ship and item stores, custom ship templates,
 * and departures from a space station. Each method fills one protocol message from its arguments
 * and passes it to m_networkClient.SendMessage. When that call returns false, the method logs an
 * error and returns false; otherwise it returns true. A true result only means the message was
 * handed to the network client, and outcomes arrive later as acks, such as those handled by
 * OnHangarUnpackShipAck and OnHangarPackShipAck. The only state the methods share is
 * m_networkClient, and apart from the ammo-set filter, arguments go into the messages unchanged.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using Protocol = EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{

    #region Partial Method
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Asks the server to unpack the packed ship item with this instance id into slot
        /// hangarIndex; local hangars change only when OnHangarUnpackShipAck receives a zero
        /// result.
        /// </summary>
        public bool SendHangarUnpackShipReq(int hangarIndex, ulong shipPackedItemInsId)
        {
            Debug.Log(string.Format("SendMessage SendHangarUnpackShipReq HangarIndex:{0} ShipPackedItemInsId:{1}",
                hangarIndex, shipPackedItemInsId));
            Protocol.HangarUnpackShipReq req = new Protocol.HangarUnpackShipReq();
            req.HangarIndex = hangarIndex;
            req.ShipPackedItemInsId = shipPackedItemInsId;
            // Nothing local is modified before or after sending, so a false return leaves client
            // state exactly as it was.
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarUnpackShipReq fail");
            }

            return ret;
        }

        /// <summary>
        /// Only the hangar index is sent; the server answers with the resulting store items, equips
        /// and ammo, which OnHangarPackShipAck uses to rebuild local state.
        /// </summary>
        public bool SendHangarPackShipReq(int hangarIndex)
        {
            Debug.Log(string.Format("SendMessage SendHangarPackShipReq HangarIndex:{0}", hangarIndex));
            Protocol.HangarPackShipReq req = new Protocol.HangarPackShipReq();
            req.HangarIndex = hangarIndex;
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarUnpackShipReq fail");
            }

            return ret;
        }

        /// <summary>
        /// equipSlotType travels as a plain int; the ShipEquipSlotType cast only makes the log
        /// readable. itemStoreIndex, the store slot of the item to fit, is sent as StoreIndex.
        /// </summary>
        public bool SendHangarShipAddWeaponEquip2SlotReq(int hangarIndex, int equipSlotType, int equipSlotIndex,
                                                        int itemStoreIndex)
        {
            Debug.Log(string.Format(
                    "SendMessage SendHangarShipAddWeaponEquip2SlotReq HangarIndex:{0} EquipSlotType:{1} EquipSlotIndex:{2} ItemStoreIndex:{3}",
                    hangarIndex, (ShipEquipSlotType)equipSlotType, equipSlotIndex, itemStoreIndex));
            Protocol.HangarShipAddWeaponEquip2SlotReq req = new Protocol.HangarShipAddWeaponEquip2SlotReq();
            req.HangarShipIndex = hangarIndex;
            req.EquipSlotType = equipSlotType;
            req.EquipSlotIndex = equipSlotIndex;
            req.StoreIndex = itemStoreIndex;
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipAddWeaponEquip2SlotReq fail");
            }

            return ret;
        }

        /// <summary>
        /// The slot to empty is identified by hangar ship index, slot type and slot index.
        /// </summary>
        public bool SendHangarShipRemoveWeaponEquip2SlotReq(int hangarIndex, int equipSlotType, int equipSlotIndex,
                                                            int updateItemCount)
        {
            Debug.Log(string.Format(
                    "SendMessage SendHangarShipRemoveWeaponEquip2SlotReq HangarIndex:{0} EquipSlotType:{1} EquipSlotIndex:{2}",
                    hangarIndex, (ShipEquipSlotType)equipSlotType, equipSlotIndex));
            Protocol.HangarShipRemoveWeaponEquip2SlotReq req = new Protocol.HangarShipRemoveWeaponEquip2SlotReq();
            req.HangarShipIndex = hangarIndex;
            req.EquipSlotType = equipSlotType;
            req.EquipSlotIndex = equipSlotIndex;
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipRemoveWeaponEquip2SlotReq fail");
            }

            return ret;
        }

        /// <summary>
        /// Reloads the weapon in equipSlotIndex from the ammo in store slot itemStoreIndex; no slot
        /// type is sent.
        /// </summary>
        public bool SendHangarShipReloadAmmoReq(int hangarIndex, int equipSlotIndex, int itemStoreIndex)
        {
            Debug.Log(string.Format("SendMessage SendHangarShipReloadAmmoReq HangarIndex:{0} EquipSlotType:{1} ItemStoreIndex:{2}",
                    hangarIndex, equipSlotIndex, itemStoreIndex));
            Protocol.HangarShipReloadAmmoReq req = new Protocol.HangarShipReloadAmmoReq();
            req.HangarShipIndex = hangarIndex;
            req.EquipSlotIndex = equipSlotIndex;
            req.StoreIndex = itemStoreIndex;
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipReloadAmmoReq fail");
            }

            return ret;
        }

        /// <summary>
        /// destType is cast to NavigationNodeType only for the log. targetInstanceId fills
        /// GuildActionInstanceId and is not logged. destSceneInstanceId is a uint, while the other
        /// destination ids are ints.
        /// </summary>
        public bool SendSpaceStationLeaveForCelestialReq(ulong shipInstanceId,
                                                        int destType, int destID,
                                                        int destSolarSystemId, uint destSceneInstanceId,
                                                        ulong targetInstanceId)
        {
            Debug.Log(string.Format(
                    "SendMessage SendSpaceStationLeaveForCelestialReq ShipInstanceId:{0} DestType:{1} DestID:{2} DestSolarSystemId:{3} DestSceneInstanceId:{4}",
                    shipInstanceId, (NavigationNodeType)destType, destID, destSolarSystemId, destSceneInstanceId));
            Protocol.SpaceStationLeaveForCelestialReq req = new Protocol.SpaceStationLeaveForCelestialReq();
            req.ShipInstanceId = shipInstanceId;
            req.DestType = destType;
            req.DestId = destID;
            req.DestSolarSystemId = destSolarSystemId;
            req.DestSceneInstanceId = destSceneInstanceId;
            req.GuildActionInstanceId = targetInstanceId;

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendSpaceStationLeaveForCelestialReq fail");
            }

            return ret;
        }

        /// <summary>
        /// The signal is passed as its instance id, which fills SignalInstanceId next to the
        /// departing ship's id.
        /// </summary>
        public bool SendSpaceStationLeaveForPVPSignalReq(ulong shipInstanceId, ulong signalId)
        {
            Debug.Log(string.Format("SendMessage SendSpaceStationLeaveForPVPSignalReq ShipInstanceId:{0} SignalId:{1}",
                    shipInstanceId, signalId));
            Protocol.SpaceStationLeaveForPVPSignalReq req = new Protocol.SpaceStationLeaveForPVPSignalReq();
            req.ShipInstanceId = shipInstanceId;
            req.SignalInstanceId = signalId;

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendSpaceStationLeaveForPVPSignalReq fail");
            }

            return ret;
        }

        /// <summary>
        /// Builds a SpaceStationLeaveForPVPInvadeRescueReq. Both manual quest ids are sent, but
        /// only the ship and signal ids appear in the log.
        /// </summary>
        public bool SendSpaceStationLeaveForRescueReq(ulong shipInstanceId, ulong signalId, int manualQuestSolarsystemId,
                                                      uint manualQuestInstanceId)
        {
            Debug.Log(string.Format("SendMessage SendSpaceStationLeaveForRescueReq ShipInstanceId:{0} SignalId:{1}",
                    shipInstanceId, signalId));
            Protocol.SpaceStationLeaveForPVPInvadeRescueReq req =
                new Protocol.SpaceStationLeaveForPVPInvadeRescueReq();
            req.ShipInstanceId = shipInstanceId;
            req.SignalInstanceId = signalId;
            req.ManualQuestSolarSystemId = manualQuestSolarsystemId;
            req.ManualQuestSceneInstanceId = manualQuestInstanceId;

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendSpaceStationLeaveForRescueReq fail");
            }

            return ret;
        }

        /// <summary>
        /// changeAmmoAllowable is forwarded unchanged; any decision about switching ammo rests with
        /// the server.
        /// </summary>
        public bool SendAutoReloadAmmoReq(int hargarShipIndex, bool changeAmmoAllowable)
        {
            Debug.Log(string.Format("SendMessage SendAutoReloadAmmoReq HargarShipIndex:{0} ChangeAmmoAllowable:{1}",
                    hargarShipIndex, changeAmmoAllowable));

            Protocol.AutoReloadAmmoReq req = new Protocol.AutoReloadAmmoReq();
            req.HangarShipIndex = hargarShipIndex;
            req.ChangeAmmoAllowable = changeAmmoAllowable;
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendAutoReloadAmmoReq fail");
            }

            return ret;
        }

        /// <summary>
        /// Covers a single weapon slot: the message carries only the hangar ship index and equip
        /// slot index.
        /// </summary>
        public bool SendHangarShipBindMoneyBuyAmmoAndRoloadReq(int hargarShipIndex, int equipSlotIndex)
        {
            Debug.Log(string.Format(
                    "SendMessage SendHangarShipBindMoneyBuyAmmoAndRoloadReq HargarShipIndex:{0} EquipSlotIndex:{1}",
                    hargarShipIndex, equipSlotIndex));
            Protocol.HangarShipBindMoneyBuyAmmoAndRoloadReq req =
                new Protocol.HangarShipBindMoneyBuyAmmoAndRoloadReq();
            req.HangarShipIndex = hargarShipIndex;
            req.EquipSlotIndex = equipSlotIndex;
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipBindMoneyBuyAmmoAndRoloadReq fail");
            }

            return ret;
        }

        /// <summary>
        /// The list position is the equip slot index: entry i becomes a ShipSetAmmoInfo for slot i
        /// with count setAmmoInfoList[i]. For example, [5, -1, 0] sends slot 0 with 5 and slot 2
        /// with 0, and leaves slot 1 out. An empty list still sends a request with no entries.
        /// </summary>
        public bool SendHangarShipAmmoSetReq(int hangarShipIndex, List<int> setAmmoInfoList)
        {
            Protocol.HangarShipSetAmmoReq req = new Protocol.HangarShipSetAmmoReq();
            req.HangarShipIndex = hangarShipIndex;
            for (int i = 0; i < setAmmoInfoList.Count; i++)
            {
                // Only negative values mark a slot to skip; zero is kept and sent as an explicit
                // count of 0.
                if (setAmmoInfoList[i] < 0)
                    continue;
                Protocol.ShipSetAmmoInfo info = new Protocol.ShipSetAmmoInfo();
                info.AmmoCount = setAmmoInfoList[i];
                info.EquipSlotIndex = i;
                req.SetAmmoReqInfoList.Add(info);
            }

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                // This method writes no log line before sending, so a failed send is the only
                // trace it leaves in the log.
                Debug.LogError("SendMessage SendHangarShipBindMoneyBuyAmmoAndRoloadReq fail");
            }

            return ret;
        }

        /// <summary>
        /// The new name is sent as given; this method does no length or empty checks.
        /// </summary>
        public bool SendHangarShipChangeNameReq(int hangarShipIndex, string newName)
        {
            Debug.Log(string.Format("SendMessage SendHangarShipChangeNameReq HargarShipIndex:{0} NewName:{1}",
                    hangarShipIndex,
                    newName));
            Protocol.HangarShipChangeNameReq req = new Protocol.HangarShipChangeNameReq();
            req.HangarShipIndex = hangarShipIndex;
            req.NewShipName = newName;
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipChangeNameReq fail");
            }

            return ret;
        }

        /// <summary>
        /// One request covers every item on the ship, so only the hangar ship index is needed.
        /// </summary>
        public bool SendHangarShipTransformAllItemToMSStoreReq(int hangarShipIndex)
        {
            Debug.Log(string.Format("SendMessage SendHangarShipTransformAllItemToMSStoreReq HargarShipIndex:{0}",
                    hangarShipIndex));
            Protocol.HangarShipTransformAllItemToMSStoreReq req = new Protocol.HangarShipTransformAllItemToMSStoreReq();
            req.HangarShipIndex = hangarShipIndex;

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipTransformAllItemToMSStoreReq fail");
            }

            return ret;
        }

        /// <summary>
        /// The item is identified by type, config id, bind and freezing flags rather than by a
        /// store index. The enum is sent as its int value, and isFreezing is sent but not logged.
        /// </summary>
        public bool SendInSpaceShipSingleItemRemoveReq(StoreItemType itemType, int itemConfigId, int count, bool isBind, bool isFreezing)
        {
            Debug.Log(string.Format("SendInSpaceShipSingleItemRemoveReq ItemType:{0} ItemConfigId:{1} Count:{2} IsBind:{3}", itemType, itemConfigId, count, isBind));
            InSpaceShipSingleItemRemoveReq req = new InSpaceShipSingleItemRemoveReq();
            req.StoreItemType = (int)itemType;
            req.StoreItemId = itemConfigId;
            req.StoreItemCount = count;
            req.StoreItemIsBind = isBind;
            req.StoreItemIsFreezing = isFreezing;

            var ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendInSpaceShipSingleItemRemoveReq fail");
                // This group returns false or true literally instead of ret, with the same result
                // as the methods above.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the template's index and new name; neither value is checked here.
        /// </summary>
        public bool SendShipCustomTemplateUpdateReq(int index, string name)
        {
            Debug.Log(string.Format("SendShipCustomTemplateUpdateReq Index:{0} Name:{1} ",
                  index,
                  name));
            ShipCustomTemplateUpdateReq req = new Protocol.ShipCustomTemplateUpdateReq();
            req.Index = index;
            req.Name = name;

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendShipCustomTemplateUpdateReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// storeItemCount is how many units of the item at storeItemIndex to move in a single
        /// request.
        /// </summary>
        public bool SendHangarShipTransformSingleItemFromMSStoreReq(int hangarShipIndex, int storeItemIndex, int storeItemCount)
        {
            Debug.Log(string.Format("SendHangarShipTransformSingleItemFromMSStoreReq HangarShipIndex:{0} StoreItemIndex:{1} StoreItemCount:{2}",
                  hangarShipIndex,
                  storeItemIndex,
                  storeItemCount));
            Protocol.HangarShipTransformSingleItemFromMSStoreReq req = new Protocol.HangarShipTransformSingleItemFromMSStoreReq();
            req.HangarShipIndex = hangarShipIndex;
            req.StoreItemIndex = storeItemIndex;
            req.StoreItemCount = storeItemCount;

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipTransformSingleItemFromMSStoreReq fail");
                return false;
            }
            // ret is necessarily true at this point, so the return matches the literal true used
            // elsewhere.
            return ret;
        }

        /// <summary>
        /// The indexes are copied into the message's repeated StoreItemIndex field, and only their
        /// count is logged. A null list throws at Count before any message is built.
        /// </summary>
        public bool SendHangarShipTransformBatchItemFromMSStoreReq(int hangarShipIndex, List<int> storeItemIndexList)
        {
            Debug.Log(string.Format("SendHangarShipTransformBatchItemFromMSStoreReq HangarShipIndex:{0} Count:{1}",
             hangarShipIndex,
             storeItemIndexList.Count ));
            Protocol.HangarShipTransformBatchItemFromMSStoreReq req = new Protocol.HangarShipTransformBatchItemFromMSStoreReq();
            req.HangarShipIndex = hangarShipIndex;
            req.StoreItemIndex.AddRange(storeItemIndexList);

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipTransformBatchItemFromMSStoreReq fail");
                return false;
            }
            return ret;
        }

        /// <summary>
        /// Removes storeItemCount units from the item at storeItemIndex.
        /// </summary>
        public bool SendStoreItemSingleRemoveReq(int storeItemIndex, int storeItemCount)
        {
            Debug.Log(string.Format("SendStoreItemSingleRemoveReq StoreItemIndex:{0} StoreItemCount:{1}",
             storeItemIndex,
             storeItemCount));
            Protocol.StoreItemSingleRemoveReq req = new Protocol.StoreItemSingleRemoveReq();
            req.StoreItemIndex = storeItemIndex;
            req.StoreItemCount = storeItemCount;

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendStoreItemSingleRemoveReq fail");
                return false;
            }
            return ret;
        }

        /// <summary>
        /// There is no log line before sending, and an empty list sends a request with no indexes.
        /// </summary>
        public bool SendStoreItemBatchRemoveReq(List<int> storeItemIndexList)
        {
            Protocol.StoreItemBatchRemoveReq req = new Protocol.StoreItemBatchRemoveReq();
            req.StoreItemIndex.AddRange(storeItemIndexList);

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendStoreItemBatchRemoveReq fail");
                return false;
            }
            return true;
        }


        /// <summary>
        /// The format indexes reorder the arguments, so the hangar index is printed first even
        /// though it is passed last.
        /// </summary>
        public bool SendHangarShipTransformSingleItemToMSStoreReq(int hangarShipIndex, int storeItemIndex, int storeItemCount)
        {
            Debug.Log(string.Format("SendHangarShipTransformSingleItemToMSStoreReq HangarShipIndex:{2} StoreItemIndex:{0} StoreItemCount:{1}",
                 storeItemIndex,
                 storeItemCount,
                 hangarShipIndex));
            Protocol.HangarShipTransformSingleItemToMSStoreReq req = new Protocol.HangarShipTransformSingleItemToMSStoreReq();
            req.HangarShipIndex = hangarShipIndex;
            req.StoreItemIndex = storeItemIndex;
            req.StoreItemCount = storeItemCount;

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipTransformSingleItemToMSStoreReq fail");
                return false;
            }
            return ret;
        }

        /// <summary>
        /// The same pattern as the batch move from the store above, with the direction reversed.
        /// </summary>
        public bool SendHangarShipTransformBatchItemToMSStoreReq(int hangarShipIndex, List<int> storeItemIndexList)
        {
            Debug.Log(string.Format("SendHangarShipTransformBatchItemToMSStoreReq HangarShipIndex:{0} Count:{1}",
                 hangarShipIndex,
                 storeItemIndexList.Count));
            Protocol.HangarShipTransformBatchItemToMSStoreReq req = new Protocol.HangarShipTransformBatchItemToMSStoreReq();
            req.HangarShipIndex = hangarShipIndex;
            req.StoreItemIndex.AddRange(storeItemIndexList);

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipTransformBatchItemToMSStoreReq fail");
                return false;
            }
            return ret;
        }

        /// <summary>
        /// Only the hangar ship index is sent; which items move is left to the server.
        /// </summary>
        public bool SendHangarShipTransformItemToForStationEnterReq(int hangarShipIndex)
        {
            Debug.Log(string.Format("SendHangarShipTransformItemToForStationEnterReq HangarShipIndex:{0}",
                 hangarShipIndex));
            Protocol.HangarShipTransformItemToForStationEnterReq req = new Protocol.HangarShipTransformItemToForStationEnterReq();
            req.HangarShipIndex = hangarShipIndex;

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipTransformItemToForStationEnterReq fail");
                return false;
            }
            return ret;
        }

        /// <summary>
        /// The two lists are parallel: item i is sold in sellItemCountList[i] units. Each item's
        /// info is converted to a ProItemInfo, then Count and IsBind are overwritten with the
        /// requested count and the item's own bind flag. For example, items [A, B] with counts [3,
        /// 1] send A with 3 and B with 1. The loop runs over shipStoreItemList, so a shorter count
        /// list throws and extra counts are ignored.
        /// </summary>
        public bool SendShipStoreItemSaleReq(List<LBShipStoreItemClient> shipStoreItemList,
                                            List<int> sellItemCountList)
        {
            Debug.Log("SendShipStoreItemSaleReq");
            Protocol.ShipStoreItemSaleReq req = new Protocol.ShipStoreItemSaleReq();
            for (int i = 0; i < shipStoreItemList.Count; i++)
            {
                LBShipStoreItemClient item = shipStoreItemList[i];
                ProItemInfo proItem = CommonLogicUtil.Convert2ProItemInfo(item.GetItemInfo());
                proItem.Count = sellItemCountList[i];
                proItem.IsBind = item.IsBind();
                req.StoreItemList.Add(proItem);
            }

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendShipStoreItemSaleReq fail");
                return false;
            }

            return true;
        }

        public bool SendStoreItemBatchSaleReq(List<Protocol.ProIdValueInfo> storeItemList)
        {
            Debug.Log("SendStoreItemBatchSaleReq");
            Protocol.StoreItemBatchSaleReq req = new Protocol.StoreItemBatchSaleReq();
            // The entries are already protocol ProIdValueInfo values, so they are added without
            // conversion.
            req.StoreItemIndexCountList.AddRange(storeItemList);

            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendStoreItemBatchSaleReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// isSalvage is sent as IsSalvageShip, and hangarIndex picks the ship; no log line is
        /// written before sending.
        /// </summary>
        public bool SendHangarShipSalvageReq(int hangarIndex, bool isSalvage)
        {
            Protocol.HangarShipSalvageReq req = new Protocol.HangarShipSalvageReq();
            req.HangarIndex = hangarIndex;
            req.IsSalvageShip = isSalvage;
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendHangarShipSalvageReq fail");
                return false;
            }

            return true;
        }
    }
    #endregion
}
