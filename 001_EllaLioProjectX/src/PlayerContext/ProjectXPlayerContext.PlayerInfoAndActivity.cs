/*
 * Exposes the player's identity and customized parameters by reading them from the logic blocks,
 * gives access to config loaders, and runs the request and ack flow for activity vitality rewards.
 * A reward request goes out through the network client. The matching ack applies currency and item
 * changes to the character and item store, then marks the reward in the activity block, then
 * raises an event with the result code. Activity notifications and player-activity notifications
 * each convert every protocol entry to a logic type and hand the list to the activity block. They
 * then raise a parameterless event, so listeners read the refreshed state themselves.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    // 这个类只是逻辑层里的一个组件，而不是对象
    // 玩家数据相关的操作，都是通过消息发出请求收到回复来进行的
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext,
        ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider,
        ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient,
        ILBPlayerContextDCProviderClient
    {
        public event Action<string, string, string> EventOnConfigDataMD5InfoNtf;
        public event Action<int> EventOnServerDisconnectNtf;
        public event Action<int> EventOnWorldEnterAck;
        public event Action<int> EventExchangeGiftCDKeyAck;
        public event Action EventOnSolarSystemTransferPrepareStartNtf;
        public event Action EventOnSolarSystemTransferStartNtf;

        protected void InitCommonLog()
        {
            // Replaces whatever CommonLogHelper.LogImp held before, so later calls through
            // CommonLogHelper use the client log implementation.
            CommonLogHelper.LogImp = new ClientCommonLog();
        }

        string IPlayerInfoProvider.GetPlayerGameUserId()
        { return m_gameUserId; }

        string IPlayerInfoProvider.GetPlayerName()
        { return m_playerName; }

        /// <summary>
        /// The level is read from the character block on every call, not cached here, so it
        /// reflects that block's current value.
        /// </summary>
        int IPlayerInfoProvider.GetPlayerLevel()
        { return m_lbCharacter.GetLevel(); }

        uint IPlayerInfoProvider.GetTeamInstanceId()
        { return m_lbTeam.GetTeamInstanceId(); }

        int IPlayerInfoProvider.GetPlayerAvatarId()
        { return m_avatarId; }

        ProfessionType IPlayerInfoProvider.GetPlayerProfession()
        { return m_profession; }

        GenderType IPlayerInfoProvider.GetGenderType()
        { return m_gender; }

        public List<CustomizedParameterInfo> GetCustomizedParameterList()
        {
            // The customized parameter getters all delegate to m_lbCustomizedParameter, so
            // defaults and type conversion for missing or mismatched parameters come from that
            // block.
            return m_lbCustomizedParameter.GetCustomizedParameterList();
        }

        public int GetCustomizedParameterValueAsInt(CustomizedParameter parameterId)
        {
            return m_lbCustomizedParameter.GetIntValue(parameterId);
        }

        public string GetCustomizedParameterValueAsString(CustomizedParameter parameterId)
        {
            return m_lbCustomizedParameter.GetStringValue(parameterId);
        }

        public bool GetCustomizedParameterValueAsBool(CustomizedParameter parameterId)
        {
            return m_lbCustomizedParameter.GetBoolValue(parameterId);
        }
        
        public ClientConfigDataLoader ConfigDataLoader
        {
            get
            {
                // The "as" cast yields null when the game manager's loader is not a
                // ClientConfigDataLoader. The lookup also runs on every access, with no caching.
                return GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            }
        }

        public ClientGDBDataLoader GDBDataLoader
        {
            get
            {
                // Lazy cache: the first access fetches the loader by key from the game manager. If
                // that lookup returns null, nothing is cached and the next access tries again.
                if (m_gdbDataLoader != null)
                {
                    return m_gdbDataLoader;
                }

                m_gdbDataLoader = GameManager.Instance.GetGameManagerParam<ClientGDBDataLoader>("ClientGDBDataLoader");
                return m_gdbDataLoader;
            }
        }

        public bool IsResumeEnterWorld
        {
            get
            {
                return m_isResumeEnterWorld;
            }

            // The setter ignores its value, so assigning the property changes nothing; only writes
            // to m_isResumeEnterWorld change what it returns.
            private set
            {
            }
        }

        // 活跃度领取奖励
        public bool SendActivityVitalityGetRewardReq(int rewardIndex)
        {
            Debug.Log(string.Format("SendActivityVitalityGetRewardReq rewardIndex:{0}", rewardIndex));

            var msg = new ActivityVitalityGetRewardReq();
            msg.Index = rewardIndex;

            // A false return means only that the send failed. True does not mean the reward was
            // granted, because that outcome arrives later in OnActivityVitalityGetRewardAck.
            bool ret = m_networkClient.SendMessage(msg);
            if (!ret)
            {
                Debug.LogError("SendMessage send SendActivityVitalityGetRewardReq fail");
                return false;
            }

            return true;
        }

        // 活跃度领取奖励回复
        private void OnActivityVitalityGetRewardAck(ActivityVitalityGetRewardAck ack)
        {
            Debug.Log(string.Format("OnActivityVitalityGetRewardAck msg.Result == {0},msg.Index == {1}",ack.Result, ack.Index ));

            // A nonzero Result is treated as failure, and none of the character, item or activity
            // state is touched.
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnActivityVitalityGetRewardAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                // Currency and item changes are optional and skipped when null. Both are applied
                // before VitalityGetReward, so the activity block records the claim only after the
                // granted goods are in place.
                if (ack.UpdateCurrency != null)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(ack.UpdateCurrency));
                }

                if (ack.UpdateItem != null)
                {
                    m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(ack.UpdateItem), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }

                m_lbActivity.VitalityGetReward(ack.Index);
            }

            // Raised for both success and failure, carrying Result, and after the state updates,
            // so a handler that checks for zero sees the new currency, items and claimed index.
            if (EventOnActivityVitalityGetRewardAck != null)
            {
                EventOnActivityVitalityGetRewardAck(ack.Result);
            }
        }

        //活跃度活动信息通知
        private void OnActivityInfoNtf(ActivityInfoNtf ntf)
        {
            Debug.Log(string.Format("OnActivityInfoNtf msg.ActivityCount == {0}",ntf.ActivityList.Count ));

            // An empty ActivityList still produces an empty list that is passed on, so the
            // activity block always receives the notification.
            List<ActivityInfo> infoList = new List<ActivityInfo>();
            foreach(var info in ntf.ActivityList)
            {
                infoList.Add(CommonLogicUtil.Convert2ActivityInfo(info));
            }

            // 本地代码更新
            m_lbActivity.OnActivityInfoNtf(infoList);

            if (EventOnActivityInfoNtf != null)
            {
                EventOnActivityInfoNtf();
            }
        }

        //玩家活跃度活动信息
        private void OnPlayerActivityInfoNtf(PlayerActivityInfoNtf ntf)
        {
            Debug.Log(string.Format("OnPlayerActivityInfoNtf msg.ActivityCount == {0},msg.ActivityPoint == {1},msg.Vitality == {2}",ntf.PlayerActivityList.Count,ntf.ActivityPoint,ntf.Vitality ));

            List<PlayerActivityInfo> infoList = new List<PlayerActivityInfo>();
            foreach (var info in ntf.PlayerActivityList)
            {
                infoList.Add(CommonLogicUtil.Convert2PlayerActivityInfo(info));
            }

            // 本地代码更新
            m_lbActivity.OnPlayerActivityInfoNtf(infoList,ntf.ActivityPoint,ntf.Vitality);

            if (EventOnPlayerActivityInfoNtf != null)
            {
                EventOnPlayerActivityInfoNtf();
            }
        }

        /// <summary>
        /// Every event here is checked for null before it is raised, so having no subscribers is
        /// allowed.
        /// </summary>
        public event Action<int> EventOnActivityVitalityGetRewardAck;
        public event Action EventOnActivityInfoNtf;
        public event Action EventOnPlayerActivityInfoNtf;
        public event Action<uint, string> EventOnGuildAllianceInfoChangeNtf;
        public event Action<int, AllianceInfo> EventOnAllianceInfoAck;
        public event Action<int> EventOnAllianceCreateAck;
        public event Action<int, List<AllianceBasicInfo>> EventOnAllianceListAck;
        public event Action<int> EventOnAllianceDismissAck;
        public event Action<int> EventOnAllianceInviteAck;
        public event Action<int> EventOnAllianceInviteAcceptAck;
        public event Action<int> EventOnGuildAllianceInviteListAck;
    }
}
