/*
 * Handles the server's acknowledgements for unpacking and packing a hangar ship. Each handler logs
 * the result code, and on a zero result applies the change to the client-side hangar logic block
 * before notifying subscribers. The unpack handler raises its event with the result code on both
 * success and failure. The pack handler raises its event with -1 as the hangar index on failure,
 * and with the real index only after local state is updated. Before packing, the pack handler
 * converts the protocol's store items, equips and ammo entries into client structures.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    #region Partial Method
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// A result of zero means success, and only then is local state touched; the event below
        /// fires in both cases, carrying only the result code.
        /// </summary>
        protected void OnHangarUnpackShipAck(HangarUnpackShipAck msg)
        {
            Debug.Log(string.Format("OnHangarUnpackShipAck ret {0} HangarIndex{1}",
           msg.Result,
           msg.HangarIndex));
            if (msg.Result != 0)
            {
                Debug.LogError(string.Format("OnHangarUnpackShipAck error : msg.Result == {0}",
                      msg.Result));
            }
            else
            {
                // The hangars are reached through GameManager's current PlayerContext rather than
                // this instance; the as-cast gives null if that context is not a
                // ProjectXPlayerContext.
                var sbPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var hangars = sbPlayerContext.GetLBShipHangars() as LogicBlockShipHangarsClient;
                // Moves the packed ship item out of the item store into the hangar slot, using the
                // unpacked item's instance id and index as reported by the server.
                hangars.UnpackShipFromItemStore(msg.ShipPackedItemInsId,
                            msg.HangarIndex,
                            msg.ShipUnpackedItemInsId,
                            msg.UnpackedItemIndex);
            }

            if (EventOnHangarUnpackShipAck != null)
            {
                EventOnHangarUnpackShipAck(msg.Result);
            }
        }

        protected void OnHangarPackShipAck(HangarPackShipAck msg)
        {
            Debug.Log(string.Format("OnHangarPackShipAck ret {0} HangarIndex{1}",
      msg.Result,
      msg.HangarIndex));
            if (msg.Result != 0)
            {
                Debug.LogError(string.Format("OnHangarPackShipAck error : msg.Result == {0}",
                      msg.Result));

                // On failure there is no valid hangar, so subscribers receive -1 in its place.
                if (EventOnHangarPackShipAck != null)
                {
                    EventOnHangarPackShipAck(msg.Result, -1);
                }
            }
            else
            {
                // Local state is rebuilt only from what the ack carries, so these lists must be
                // filled before PackShipToItemStore runs.
                var hangarss = GetLBShipHangars() as LogicBlockShipHangarsClient;
                var shipStoreItems = new List<StoreItemTransformInfo>();
                // The ship's store contents and its equips are converted one by one with the same
                // helper, keeping the server's order.
                foreach (var item in msg.ShipStoreItems)
                {
                    shipStoreItems.Add(CommonLogicUtil.Convert2StoreItemTransformInfo(item));
                }

                var shipEquips = new List<StoreItemTransformInfo>();
                foreach (var item in msg.ShipEquips)
                {
                    shipEquips.Add(CommonLogicUtil.Convert2StoreItemTransformInfo(item));
                }

                var ammoInfos = new List<AmmoStoreItemInfo>();
                // Ammo entries are copied field by field, and the wire ItemType integer is cast to
                // StoreItemType.
                for(var i = 0; i < msg.AmmoInfoList.Count; ++i)
                {
                    var info = new AmmoStoreItemInfo();
                    info.m_ammoConfigId = msg.AmmoInfoList[i].ConfigId;
                    info.m_ammoCount = msg.AmmoInfoList[i].Count;
                    info.m_ammoType = (StoreItemType)msg.AmmoInfoList[i].ItemType;
                    info.m_index = msg.AmmoInfoList[i].Index;
                    info.m_instanceId = msg.AmmoInfoList[i].InstanceId;
                    ammoInfos.Add(info);
                }

                // The out parameter receives the store item that now represents the packed ship.
                LBStoreItem packedShipStoreItem;
                hangarss.PackShipToItemStore(msg.HangarIndex,
                                msg.ShipItemIndex,
                                msg.ShipItemInsId,
                                shipStoreItems,
                                shipEquips,
                                ammoInfos,
                                out packedShipStoreItem);

                // Raised after PackShipToItemStore, so handlers already see the ship in the item
                // store.
                if (EventOnHangarPackShipAck != null)
                {
                    EventOnHangarPackShipAck(msg.Result, msg.HangarIndex);
                }
            }
        }
    }
    #endregion
}
