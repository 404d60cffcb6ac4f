/*
 * Handles one group of client-side server messages for the player context: recharge order
 * acknowledgement, global scene sync, add and remove notices, space scene extra data and PVP
 * flags, and ship custom fitting templates. Each outgoing request builds a protocol message and
 * sends it through m_networkClient. If sending fails, it logs an error and returns false. Each
 * incoming ack or notification is logged, converted from its protocol type through CommonLogicUtil
 * where needed, and applied to a local component such as m_lbSolarSystemInfoClient, m_lbSpaceScene
 * or m_lbShipCustomTemplate. The matching C# event is raised after that local update, so
 * subscribers read state that already reflects the message.
 */
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.Utils;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase,
        ILBPlayerContext, ILBPlayerContextClient
        , IPlayerInfoProvider
        , ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider
        , ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient
        , ILBPlayerContextDCProviderClient

    {
        /// <summary>
        /// 充值下单确认回复
        /// </summary>
        public event Action<int> EventOnRechargeOrderAcknowledgeAck;

        //充值确认回复
        public void OnRechargeOrderAcknowledgeAck(RechargeOrderAcknowledgeAck ack)
        {
            Debug.Log(string.Format("RechargeOrderAcknowledgeAck result {0}", ack.Result));
            // A Result of 0 counts as success, and only then is the order marked as acknowledged
            // in m_lbRechargeOrder. The event below fires on every ack with the raw result code,
            // so listeners must check it themselves.
            if (ack.Result == 0)
            {
                m_lbRechargeOrder.RechargeOrderAcknowledge(ack.OrderInstanceId);
            }
            // The delegate is null when nobody has subscribed, so the check avoids a
            // NullReferenceException.
            if (this.EventOnRechargeOrderAcknowledgeAck != null)
            {
                this.EventOnRechargeOrderAcknowledgeAck(ack.Result);
            }
        }
        //发送充值确认
        public bool SendRechargeOrderAcknowledgeReq(UInt64 orderInstanceId)
        {
            Debug.Log(String.Format("SendMessage SendRechargeOrderAcknowledgeReq  orderInstanceId: {0}", orderInstanceId));
            RechargeOrderAcknowledgeReq req = new RechargeOrderAcknowledgeReq { OrderInstanceId = orderInstanceId };
            // The returned bool reports only whether the message was handed to the network client.
            // The server's verdict arrives later through OnRechargeOrderAcknowledgeAck.
            bool result = m_networkClient.SendMessage(req);
            if (!result)
            {
                Debug.LogError("SendMessage SendRechargeOrderAcknowledgeReq fail");
                return false;
            }
            return true;
        }

        private void OnGlobalSceneSyncNtf(GlobalSceneSyncNtf ntf)
        {
            Debug.Log("OnGlobalSceneSyncNtf");
            // Every protocol scene in the notice is converted and then passed to the solar system
            // client in one call. An empty notice passes an empty list rather than skipping the
            // sync.
            List<GlobalSceneInfo> globalSceneList = new List<GlobalSceneInfo>();
            foreach (ProGlobalSceneInfo sceneInfo in ntf.GlobalSceneList)
            {
                globalSceneList.Add(CommonLogicUtil.Convert2GlobalSceneInfo(sceneInfo));
            }
            m_lbSolarSystemInfoClient.OnGlobalSceneSync(globalSceneList);
            if (this.EventOnGlobalSceneSyncNtf != null)
            {
                // Listeners receive the raw protocol notice, not the converted list.
                this.EventOnGlobalSceneSyncNtf(ntf);
            }
        }

        private void OnGlobalSceneRemoveNtf(GlobalSceneRemoveNtf ntf)
        {
            Debug.Log(string.Format("OnGlobalSceneRemoveNtf GlobalSceneObjId:{0}", ntf.GlobalSceneObjId));
            // The scene is looked up before OnGlobalSceneRemove runs, so the event can carry what
            // was removed. The lookup result is nullable, so handlers must accept null when no
            // scene matched the id.
            GlobalSceneInfo? removedScene = m_lbSolarSystemInfoClient.GetGlobalSceneByObjectId(ntf.GlobalSceneObjId);
            m_lbSolarSystemInfoClient.OnGlobalSceneRemove(ntf.GlobalSceneObjId);
            if (this.EventOnGlobalSceneRemoveNtf != null)
            {
                this.EventOnGlobalSceneRemoveNtf(removedScene);
            }
        }

        private void OnGlobalSceneAddNtf(GlobalSceneAddNtf ntf)
        {
            // The scene is converted once, and the same value feeds both the log line and the
            // local add.
            GlobalSceneInfo sceneInfo = CommonLogicUtil.Convert2GlobalSceneInfo(ntf.GlobalScene);
            Debug.Log(string.Format("OnGlobalSceneAddNtf GlobalSceneObjId:{0} SceneId:{1} InstanceID:{2}", sceneInfo.m_objId, sceneInfo.m_sceneId, sceneInfo.m_sceneInstanceId));
            m_lbSolarSystemInfoClient.OnGlobalSceneAdd(sceneInfo);
            if (this.EventOnGlobalSceneAddNtf != null)
            {
                this.EventOnGlobalSceneAddNtf(ntf);
            }
        }

        private void OnSpaceSceneExtraDataNtf(SpaceSceneExtraDataNtf ntf)
        {
            Debug.Log(string.Format("OnSpaceSceneExtraDataNtf  SceneId:{0} ", ntf.SceneInstanceId));
            // Extra data for any scene instance other than the current one is dropped, with no
            // state change and no event. For example, if the current instance is 5 and the notice
            // names 7, the method returns here.
            if (ntf.SceneInstanceId != m_lbSpaceScene.GetSpaceSceneInstanceId())
            {
                return;
            }
            m_lbSpaceScene.OnSpaceSceneExtraDataNtf(ntf);
            if (this.EventOnSpaceSceneExtraDataNtf != null)
            {
                this.EventOnSpaceSceneExtraDataNtf(ntf);
            }
        }

        private void OnScenePVPEnableNtf(ScenePVPEnableNtf ntf)
        {
            Debug.Log(string.Format("OnScenePVPEnableNtf  SceneId:{0} PVPEnable:{1}", ntf.SceneInstanceId, ntf.PVPEnable));
            // Unlike the extra-data handler, this one does not compare the instance id against the
            // current scene and raises no event. The id and flag go straight to m_lbSpaceScene.
            m_lbSpaceScene.SetScenePVPEnable(ntf.SceneInstanceId, ntf.PVPEnable);
        }

        public void SetSpaceObjectVisible(bool visible)
        {
            // Nothing is stored here; the visibility flag is only forwarded to subscribers.
            if (this.EventOnSetSpaceObjectVisible != null)
            {
                this.EventOnSetSpaceObjectVisible(visible);
            }
        }

        public event Action<GlobalSceneSyncNtf> EventOnGlobalSceneSyncNtf;



        public event Action<GlobalSceneInfo?> EventOnGlobalSceneRemoveNtf;



        public event Action<GlobalSceneAddNtf> EventOnGlobalSceneAddNtf;

       

        public event Action<SpaceSceneExtraDataNtf> EventOnSpaceSceneExtraDataNtf;

        public event Action<bool> EventOnSetSpaceObjectVisible;

        //1.1.7 商城商品 过滤出所有的商品类型对应配置表中的类型
        public bool FilterForRechargeGoodsInfo(RechargeGoodsType goodsType, int packageConfigId)
        {
            // Returns true when the SDK interface finds goods info for this goods type and package
            // config id, and false when it returns null.
            bool result = null != m_lbSdkInterface.GetRechargeGoodsInfo(goodsType, packageConfigId);
            return result;
        }

        public bool SendShipCustomTemplateAddReq(ShipCustomTemplateInfo shipTemplateInfo)
        {
            // Builds only a log string; the request itself is built after it. Null or empty slot
            // lists are skipped entirely, and every entry is followed by a comma. For example, low
            // slots [3,5] log as "low:3,5,", and a high slot logs as ItemType_ItemId
            // AmmoItemType_AmmoItemId.
            StringBuilder sb = new StringBuilder();
            sb.Append("SendShipCustomTemplateAddReq:");
            if (shipTemplateInfo.m_lowSlot != null && shipTemplateInfo.m_lowSlot.Count > 0)
            {
                sb.Append("low:");
                foreach (int i in shipTemplateInfo.m_lowSlot)
                {
                    sb.Append(i);
                    sb.Append(",");
                }
            }
            if (shipTemplateInfo.m_middleSlot != null && shipTemplateInfo.m_middleSlot.Count > 0)
            {
                sb.Append("mid:");
                foreach (int i in shipTemplateInfo.m_middleSlot)
                {
                    sb.Append(i);
                    sb.Append(",");
                }
            }
            if (shipTemplateInfo.m_highSlot != null && shipTemplateInfo.m_highSlot.Count > 0)
            {
                sb.Append("high:");
                foreach (ConfHighSlotInfo info in shipTemplateInfo.m_highSlot)
                {
                    sb.Append(info.ItemType);
                    sb.Append("_");
                    sb.Append(info.ItemId);
                    sb.Append(" ");
                    sb.Append(info.AmmoItemType);
                    sb.Append("_");
                    sb.Append(info.AmmoItemId);
                    sb.Append(",");
                }
            }
            Debug.Log(sb.ToString());

            ShipCustomTemplateAddReq req = new ShipCustomTemplateAddReq();
            req.TemplateInfo = CommonLogicUtil.Convert2ProShipCustomTemplateInfo(shipTemplateInfo);
            // Templates added through this request are marked deletable after conversion,
            // overriding whatever the converter set.
            req.TemplateInfo.CanBeDelete = true;
            bool result = m_networkClient.SendMessage(req);

            if (!result)
            {
                Debug.LogError("SendMessage SendShipCustomTemplateAddReq fail");
                return false;
            }
            return true;
        }

        public bool SendShipCustomTemplateRemoveReq(int index)
        {
            Debug.Log(string.Format("SendShipCustomTemplateRemoveReq TemplateIndex:{0}", index));
            ShipCustomTemplateRemoveReq req = new ShipCustomTemplateRemoveReq();
            // The index is sent as given. The local template list changes only when
            // OnShipCustomTemplateRemoveAck reports success.
            req.TemplateIndex = index;
            bool result = m_networkClient.SendMessage(req);

            if (!result)
            {
                Debug.LogError("SendMessage SendShipCustomTemplateRemoveReq fail");
                return false;
            }
            return true;
        }

        public bool SendShipCustomTemplateApplyReq(bool isPredefineTemplate, int index, UInt64 shipInstanceId)
        {
            Debug.Log(string.Format("SendShipCustomTemplateApplyReq ShipInstanceId:{0} Index:{1} IsPredefineTemplate:{2}", shipInstanceId, index, isPredefineTemplate));

            // The flag, index and ship id are sent unchanged. The ack echoes them back, and on
            // success they are passed to m_lbShipCustomTemplate.
            ShipCustomTemplateApplyReq req = new ShipCustomTemplateApplyReq();
            req.IsPredefineTemplate = isPredefineTemplate;
            req.TemplateIndex = index;
            req.ShipInstanceId = shipInstanceId;
            bool result = m_networkClient.SendMessage(req);

            if (!result)
            {
                Debug.LogError("SendMessage SendShipCustomTemplateApplyReq fail");
                return false;
            }
            return true;
        }

        //添加配装方案回复
        private void OnShipCustomTemplateAddAck(ShipCustomTemplateAddAck ack)
        {
            Debug.Log(string.Format("OnShipCustomTemplateAddAck msg.Result == {0}", ack.Result));
            // info stays null on failure, so the event then carries a nonzero result and a null
            // template. Subscribers must check the result before using the template.
            ShipCustomTemplateInfo info = null;
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnShipCustomTemplateAddAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                info = CommonLogicUtil.Convert2ShipCustomTemplateInfo(ack.TemplateInfo);
                m_lbShipCustomTemplate.ShipCustomTemplateAdd(info);
            }
            if (this.EventOnShipCustomTemplateAddAck!=null)
            {
                this.EventOnShipCustomTemplateAddAck(ack.Result, info);
            }
        }
        //删除配装方案回复
        private void OnShipCustomTemplateRemoveAck(ShipCustomTemplateRemoveAck ack)
        {
            Debug.Log(string.Format("OnShipCustomTemplateRemoveAck msg.Result == {0} TemplateIndex == {1}", ack.Result, ack.TemplateIndex));
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnShipCustomTemplateRemoveAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                // Removal uses the index reported in the ack, not the one the client originally
                // sent.
                m_lbShipCustomTemplate.ShipCustomTemplateRemove(ack.TemplateIndex);
            }
            if (this.EventOnShipCustomTemplateRemoveAck!=null)
            {
                this.EventOnShipCustomTemplateRemoveAck(ack.Result);
            }
        }


        //修改配装方案回复
        private void OnShipCustomTemplateUpdateAck(ShipCustomTemplateUpdateAck ack)
        {
            Debug.Log(string.Format("OnShipCustomTemplateUpdateAck msg.Result == {0} Index == {1} Name == {2}", ack.Result, ack.Index, ack.Name));
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnShipCustomTemplateUpdateAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                // On success, the index and name from the ack are written into the local template
                // list.
                m_lbShipCustomTemplate.ShipCustomTemplateUpdate(ack.Index, ack.Name);
            }
            if (this.EventOnShipCustomTemplateUpdateAck!=null)
            {
                this.EventOnShipCustomTemplateUpdateAck(ack.Result);
            }
        }



        private void OnShipCustomTemplateApplyAck(ShipCustomTemplateApplyAck ack)
        {
            Debug.Log(string.Format("OnShipCustomTemplateApplyAck msg.Result == {0} ShipInstanceId:{1} Index:{2} IsPredefineTemplate:{3}", ack.Result, ack.ShipInstanceId, ack.TemplateIndex, ack.IsPredefineTemplate));
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnShipCustomTemplateApplyAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                // On success, each list in the ack is converted to local types. Removed equipment,
                // removed ammo, added items, the currency change and item-to-slot moves are then
                // applied together in a single ShipCustomTemplateApply call.
                List<StoreItemTransformInfo> removedEquips_ = new List<StoreItemTransformInfo>();
                foreach (var equip in ack.RemovedShipEquips)
                {
                    removedEquips_.Add(CommonLogicUtil.Convert2StoreItemTransformInfo(equip));
                }
                List<AmmoStoreItemInfo> removedAmmos_ = new List<AmmoStoreItemInfo>();
                for (int i = 0; i < ack.RemovedAmmoInfoList.Count; i++)
                {
                    // Ammo entries are copied field by field rather than through a CommonLogicUtil
                    // converter. The protocol ItemType is cast directly to StoreItemType.
                    AmmoStoreItemInfo ammoStoreItemInfo = new AmmoStoreItemInfo();
                    ammoStoreItemInfo.m_ammoConfigId = ack.RemovedAmmoInfoList[i].ConfigId;
                    ammoStoreItemInfo.m_ammoCount = ack.RemovedAmmoInfoList[i].Count;
                    ammoStoreItemInfo.m_ammoType = (StoreItemType)ack.RemovedAmmoInfoList[i].ItemType;
                    ammoStoreItemInfo.m_index = ack.RemovedAmmoInfoList[i].Index;
                    ammoStoreItemInfo.m_instanceId = ack.RemovedAmmoInfoList[i].InstanceId;
                    removedAmmos_.Add(ammoStoreItemInfo);
                }

                List<StoreItemInfo> addItems_ = new List<StoreItemInfo>();
                foreach (var item in ack.StoreItemAddList)
                {
                    addItems_.Add(CommonLogicUtil.Convert2StoreItemInfo(item));
                }
                CurrencyUpdateInfo currencyUpdateInfo_ = CommonLogicUtil.Convert2CurrencyUpdateInfo(ack.CurrencyUpdateInfo);
                List<StoreItemTransformInfo> item2SlotGroupList_ = new List<StoreItemTransformInfo>();
                foreach (var item in ack.Item2SlotGroupList)
                {
                    item2SlotGroupList_.Add(CommonLogicUtil.Convert2StoreItemTransformInfo(item));
                }

                m_lbShipCustomTemplate.ShipCustomTemplateApply(ack.IsPredefineTemplate, ack.TemplateIndex, ack.ShipInstanceId,
                    removedEquips_, removedAmmos_, addItems_, currencyUpdateInfo_, item2SlotGroupList_);
            }
            // Fires for both success and failure, passing only the result code.
            if (EventOnShipCustomTemplateApplyAck!=null)
            {
                EventOnShipCustomTemplateApplyAck(ack.Result);
            }
        }
        /// <summary>
        /// Carries the result code and the added template, which is null when the result is
        /// nonzero.
        /// </summary>
        public event Action<int, ShipCustomTemplateInfo> EventOnShipCustomTemplateAddAck;
        public event Action<int> EventOnShipCustomTemplateRemoveAck;
        public event Action<int> EventOnShipCustomTemplateUpdateAck;
        public event Action<int> EventOnShipCustomTemplateApplyAck;

    }
}
