using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The player's own state and other players seen from it: simple infos of other players,
    /// observing a character, using a stored item, the PVP state, entering and leaving a space
    /// scene, and the frozen items.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<int> EventOnPlayerSimpleInfoGetAck;

        public event Action<CharactorObserverAck> EventOnCharactorObserverAck;

        public event Action<StoreItemUseAck> EventOnStoreItemUseAck;

        /// <summary>
        /// The infos go into the player info cache, where the screens read them.
        /// </summary>
        public void OnPlayerSimpleInfoGetAck(PlayerSimpleInfoGetAck ack)
        {
            Debug.Log(string.Format("OnPlayerSimpleInfoGetAck Result:{0} count:{1}", ack.Result, ack.PlayerInfoList.Count));
            if (ack.Result == 0)
            {
                List<PlayerSimplestInfo> infoList = ack.PlayerInfoList.ConvertAll<PlayerSimplestInfo>(CommonLogicUtil.Convert2PlayerSimplestInfo);
                m_lbPlayersInfoCache.UpdatePlayerSimplestInfoCache(infoList);
            }
            EventOnPlayerSimpleInfoGetAck?.Invoke(ack.Result);
        }

        public void OnCharactorObserverAck(CharactorObserverAck ack)
        {
            Debug.Log(string.Format("OnCharactorObserverAck Result:{0}", ack.Result));
            EventOnCharactorObserverAck?.Invoke(ack);
        }

        /// <summary>
        /// The used item's store changes and the currencies it gave are applied before the
        /// listeners hear of them.
        /// </summary>
        public void OnStoreItemUseAck(StoreItemUseAck ack)
        {
            Debug.Log(string.Format("OnStoreItemUseAck Result:{0}", ack.Result));
            if (ack.Result == 0)
            {
                foreach (ProStoreItemUpdateInfo updateInfo in ack.UpdateItemList)
                {
                    m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(updateInfo), LogicBlockItemStoreClient.ItemUpdateReason.Default);
                }
                foreach (ProCurrencyUpdateInfo currencyInfo in ack.UpdateCurrencyList)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyInfo));
                }
            }
            EventOnStoreItemUseAck?.Invoke(ack);
        }

        public void OnPlayerPVPInfoUpdateNtf(PlayerPVPInfoUpdateNtf ntf)
        {
            Debug.Log(string.Format("OnPlayerPVPInfoUpdateNtf CriminalLevel:{0} IsJustCrime:{1} IsCriminalHunter:{2}", ntf.CriminalLevel, ntf.IsJustCrime, ntf.IsCriminalHunter));
            m_lbPVP.UpdateCriminalLevel(ntf.CriminalLevel);
            m_lbPVP.UpdateJustCrime(ntf.IsJustCrime, ntf.JustCrimeEndTime);
            m_lbPVP.UpdateCriminalHunter(ntf.IsCriminalHunter, ntf.CriminalHunterEndTime);
        }

        /// <summary>
        /// The space scene block takes the scene the player entered, or lets go of the one left.
        /// </summary>
        public void OnPlayerSceneEnterLeaveNtf(PlayerSceneEnterLeaveNtf ntf)
        {
            Debug.Log(string.Format("OnPlayerSceneEnterLeaveNtf IsEnter:{0} SceneInstanceId:{1} SceneId:{2}", ntf.IsEnter, ntf.SceneInstanceId, ntf.SceneId));
            if (ntf.IsEnter)
            {
                m_lbSpaceScene.OnPlayerEnterScene(ntf.SceneInstanceId, ntf.SceneId, ntf.RelativeQuestInstanceId, ntf.RelativeQuestId, ntf.SolarSystemId, ntf.RelativeSignalId, ntf.PvpEnable, new List<int>(ntf.RelativeCtxParamList));
            }
            else
            {
                m_lbSpaceScene.OnPlayerLeaveScene(ntf.SolarSystemId, ntf.SceneInstanceId);
            }
        }

        /// <summary>
        /// The frozen items and the times they thaw.
        /// </summary>
        public void OnPlayerFreezingItemListInfoNtf(PlayerFreezingItemListInfoNtf ntf)
        {
            foreach (ProFreezingItemInfo info in ntf.InfoList)
            {
                m_lbItemStore.UpdateItemFreezingTime((StoreItemType)info.Type, info.Id, new DateTime(info.ExpiryTime));
            }
        }
    }
}
