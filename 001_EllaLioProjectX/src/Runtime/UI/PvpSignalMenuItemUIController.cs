/*
 * Shows one PvP signal as an item in a menu list: the signal source's captain icon, name, guild
 * tag, level, description text, ship count, allowed ship types, captain ship names, rewards, a
 * loss-warning button and an operate button. After field binding, OnBindFiledsCompleted fetches
 * the reward and loss-warning controllers, and RegistAllEvent, Clear and SetEasyPool pass work on
 * to them. SetSignalInfo stores the signal and resource dictionary and fills every field.
 * SetRewardItemList reads that stored signal, so it must run after SetSignalInfo. Clicks on reward
 * items and on the loss-warning button are raised again through this item's own events so that the
 * owning menu can handle them.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PvpSignalMenuItemUIController : MenuItemUIControllerBase
    {
        /// <summary>
        /// Raised with the clicked reward icon whenever the inner reward controller reports a
        /// click.
        /// </summary>
        public event Action<CommonItemIconUIController> EventOnRewardItemClick;

        /// <summary>
        /// Raised with the danger flag from the loss-warning controller and with this item, so a
        /// listener can tell which menu item was clicked.
        /// </summary>
        public event Action<bool, MenuItemUIControllerBase> EventOnLossWarningButtonClick;

        private CommonRewardUIController m_signalRewardCtrl;
        private const string AllowInImageUIState_AllowIn = "AllowIn";
        private const string AllowInImageUIState_NotAllowIn = "NotAllowIn";
        /// <summary>
        /// Pool of captain-ship text slots, reused across SetSignalInfo calls. In the list path the
        /// hidden template itself becomes slot 0. In the manual-scene path, a first use creates a
        /// clone instead.
        /// </summary>
        private readonly List<Text> m_captainShipInfoUIItemList = new List<Text>();
        /// <summary>
        /// Captain icon controller, created once from a prefab on the first SetSignalInfo and
        /// reused afterwards.
        /// </summary>
        private CommonCaptainIconUIController m_playerCtrl;
        [AutoBind("./TargetInfo/Info/TextGroup/NameText")]
        public Text m_playerNameText1;
        [AutoBind("./TargetInfo/Info/IconDummy")]
        public Transform m_iconDummy;
        [AutoBind("./TargetInfo/Info/UnionAndArmyName")]
        public Text m_allianceName;
        [AutoBind("./TargetInfo/Info/LvNumberText")]
        public Text m_signalLevel;
        [AutoBind("./Detail/ShipCountTitleText/ShipNumValue")]
        public Text m_shipNumValue;
        [AutoBind("./Detail/SceneTitleText/SceneText")]
        public Text m_sceneName;
        [AutoBind("./Detail/ShipTypeGroup")]
        public GameObject m_shipTypeGroup;
        [AutoBind("./Detail/AllowIn/AllowInShipType/Frigate")]
        public CommonUIStateController m_allowInShipTypeFrigate;
        [AutoBind("./Detail/AllowIn/AllowInShipType/Destroyer")]
        public CommonUIStateController m_allowInShipTypeDestroyer;
        [AutoBind("./Detail/AllowIn/AllowInShipType/Cruiser")]
        public CommonUIStateController m_allowInShipTypeCruiser;
        [AutoBind("./Detail/AllowIn/AllowInShipType/BattleCruiser")]
        public CommonUIStateController m_allowInShipTypeBattleCruiser;
        [AutoBind("./Detail/AllowIn/AllowInShipType/BattleShip")]
        public CommonUIStateController m_allowInShipTypeBattleShip;
        [AutoBind("./Detail/AllowIn/AllowInShipType/Carrier")]
        public CommonUIStateController m_allowInShipTypeCarrier;
        [AutoBind("./Detail/ButtonGroup/OperateButton")]
        public ButtonEx m_operateButton;
        [AutoBind("./Detail/ButtonGroup/OperateButton/MenuPos")]
        public Transform m_menuPos;
        [AutoBind("./Detail/ButtonGroup/AssignButton")]
        public ButtonEx m_assignButton;
        [AutoBind("./Detail/ButtonGroup/AssignButton/BGImage")]
        public RectTransform m_assignRectButton;
        [AutoBind("./Detail/Reward")]
        public GameObject m_rewardObj;
        [AutoBind("./Detail/ShipTypeGroup")]
        public Transform m_captainShipListRootTrans;
        [AutoBind("./Detail/ShipTypeGroup/ShipTypeText")]
        public Text m_captainShipInfoTextTemp;
        [AutoBind("./Detail/AllowIn/AllowInShipType")]
        public ButtonEx m_allowInShipTypeButton;
        [AutoBind("./Detail/LossWarningButton")]
        public GameObject m_lossWarningButton;
        [AutoBind("./Detail/LossWarningButton/SafetyButton")]
        public RectTransform m_lossWarningPos;
        [AutoBind("./Detail/Reward/Random")]
        public GameObject m_randReward;
        [AutoBind("./Detail/Reward/RewardItemGroup")]
        public GameObject m_rewardItemGroup;
        private CommonUIStateController[] m_allowInShipIconList;
        private LBPVPSignal m_pvpSignal;
        /// <summary>
        /// Kept from SetSignalInfo so that SetRewardItemList can pass it to the reward controller
        /// later.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDict;
        private LossWarningButtonUIController m_lossWarningButtonUICtrl;
        /// <summary>
        /// Stays Neutral, or keeps the last computed value, when SetSignalInfo gets a null context.
        /// </summary>
        public DiplomacyState m_diplomacyState = DiplomacyState.Neutral;
        public uint m_dynamicSceneInstanceId;
        public int m_relativeSignalId;

        protected override void OnBindFiledsCompleted()
        {
            // The base call runs first so that the AutoBind fields used below are already
            // assigned. The null checks mean a repeated call does not fetch the components again.
            base.OnBindFiledsCompleted();
            if (m_signalRewardCtrl == null)
            {
                m_signalRewardCtrl = m_rewardObj.GetComponent<CommonRewardUIController>();
            }

            // The template text is hidden so that it does not show until the captain-list code
            // fills it.
            m_captainShipInfoTextTemp.gameObject.SetActive(false);
            if (m_lossWarningButtonUICtrl == null)
            {
                m_lossWarningButtonUICtrl = m_lossWarningButton.GetComponent<LossWarningButtonUIController>();
            }
        }

        public override void RegistAllEvent()
        {
            // Uses the controllers fetched in OnBindFiledsCompleted, so it must run after binding.
            // Handlers are attached with +=, so each call adds one more subscription.
            m_lossWarningButtonUICtrl.RegistAllEvent();
            m_signalRewardCtrl.EventOnRewardItemClick += OnRewardItemClick;
            m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
        }

        public override void Clear()
        {
            // The child controllers are cleared before the base class.
            m_signalRewardCtrl.Clear();
            m_lossWarningButtonUICtrl.Clear();
            base.Clear();
        }

        public LBPVPSignal GetLBSignal()
        {
            return m_pvpSignal;
        }

        public void SetEasyPool(EasyObjectPool pool)
        {
            // Only the reward controller uses the pool.
            m_signalRewardCtrl.SetEasyPool(pool);
        }

        /// <summary>
        /// Picks the description text for the signal type. Manual-scene signals choose between two
        /// string-table entries depending on whether the linked quest is a science-explore quest.
        /// If that quest is missing, it logs an error and returns empty. Transport signals and
        /// unknown types give an empty string.
        /// </summary>
        private string DisplayInfo(LBPVPSignal signalInfo)
        {
            switch (signalInfo.GetSignalType())
            {
                case SignalType.SignalType_PVP2ManualScene:
                {
                    var questId = signalInfo.GetPVPSignalInfo().m_dynamicSceneRelativeQuestId;
                    var questInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId);
                    if (questInfo == null)
                    {
                        Debug.LogError("手动信号但没有指定合法任务ID");
                        return string.Empty;
                    }

                    if (questInfo.QuestType == QuestType.QuestType_ScienceExplore)
                    {
                        return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                            ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(584)
                                .ValueStrKey);
                    }

                    return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(583)
                            .ValueStrKey);
                }
                case SignalType.SignalType_PVP2DelegateFight:
                {
                    return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(581)
                            .ValueStrKey);
                }
                case SignalType.SignalType_PVP2DelegateMineral:
                {
                    return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(582)
                            .ValueStrKey);
                }
                case SignalType.SignalType_PVP2DelegateTransport:
                {
                    return string.Empty;
                }

                default:
                    return string.Empty;
            }
        }

        public void SetSignalInfo(LBPVPSignal signalInfo, Dictionary<string, UnityEngine.Object> resDict, ProjectXPlayerContext ctx)
        {
            // The instance id is set first, then the signal and resources are stored for use by
            // SetRewardItemList and GetLBSignal.
            SetInstanceId(signalInfo.GetInstanceId());
            m_pvpSignal = signalInfo;
            m_resDict = resDict;
            m_dynamicSceneInstanceId = m_pvpSignal.GetDynamicSceneInstanceId();
            var signalInfoData = signalInfo.GetPVPSignalInfo();
            // Becomes 0 when the signal has no PvP info or no source signal.
            m_relativeSignalId = (signalInfoData != null && signalInfoData.m_sourceSignal != null) ? signalInfoData.m_sourceSignal.m_configId : 0;
            if (ctx != null)
            {
                // The context's diplomacy block is cast to the client type to compute the relation
                // from the source player's user, guild and alliance ids. The result colours the
                // captain icon below.
                m_diplomacyState = ((LogicBlockDiplomacyClient)ctx.GetLBDiplomacy()).CalcDiplomacyState(signalInfo.GetSrcSignalPlayerUserId(), signalInfo.GetSrcSignalPlayerGuildId(), signalInfo.GetSrcSignalPlayerAllianceId());
            }

            var playerAvatarId = signalInfo.GetSrcSignalPlayerAvartarId();
            if (null == m_playerCtrl)
            {
                // The icon is created lazily under m_iconDummy. SetParent with false keeps the
                // prefab's local layout, and controllers are created before the component is
                // looked up.
                var itemObj = GetAssetInContainer<GameObject>("CommonCaptainUIPrefab");
                var newItemGo = UnityEngine.Object.Instantiate(itemObj);
                newItemGo.transform.SetParent(m_iconDummy, false);
                PrefabControllerCreater.CreateAllControllers(newItemGo);
                m_playerCtrl = newItemGo.GetComponent<CommonCaptainIconUIController>();
            }

            m_playerCtrl.SetCommanderInfo(playerAvatarId, signalInfo.GetSrcSignalPlayerProfession(),
                signalInfo.GetSrcSignalPlayerLevel(), resDict, m_diplomacyState,false);
            m_playerNameText1.text = signalInfo.GetSrcSignalPlayerName();
            var guildName = signalInfo.GetNpcInvadeGuildName();
            // The guild name is wrapped in brackets, for example "Foo" shows as "[Foo]". A null or
            // empty name leaves the text blank instead of showing "[]".
            m_allianceName.text = string.IsNullOrEmpty(guildName) ? string.Empty : $"[{guildName}]";
            m_signalLevel.text = signalInfo.GetSrcSignalPlayerLevel().ToString();
            m_sceneName.text = DisplayInfo(signalInfo);
            m_shipNumValue.text = signalInfo.GetPVPSignalShipList().Count.ToString();

            // Icon index i is checked against ShipType value i + 1. The first array entry is
            // tested as (ShipType)1, the second as (ShipType)2, and so on. Reordering
            // AllowInShipIconList changes which icon shows which type.
            for (var i = 0; i < AllowInShipIconList.Length; i++)
            {
                AllowInShipIconList[i].SetToUIStateExtra(
                    CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(signalInfo.GetValidShipTypeList(),
                        (ShipType)(i + 1))
                        ? AllowInImageUIState_AllowIn
                        : AllowInImageUIState_NotAllowIn, false, true, null);
            }

            // A manual-scene signal shows the single scene player ship and always shows
            // m_shipTypeGroup. Other types show the captain list only when it is non-empty.
            if (signalInfoData != null && signalInfoData.m_type == SignalType.SignalType_PVP2ManualScene)
            {
                m_shipTypeGroup.SetActive(true);
                SetCaptainShipInfo(signalInfoData.m_dynamicScenePlayerShipId);
            }
            else
            {
                // When PvP info is missing or its captain list is empty, the group is hidden and
                // the text slots keep their previous contents.
                m_shipTypeGroup.SetActive(signalInfoData != null && signalInfoData.m_captainShipList.Count > 0);
                if (signalInfoData != null && signalInfoData.m_captainShipList.Count > 0)
                {
                    SetCaptainShipInfoUIItemList(signalInfoData);
                }
            }

            // The loss-warning button is refreshed with true on every SetSignalInfo call.
            m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(true);
            // Only signals from a real player enable the operate button.
            m_operateButton.interactable = signalInfo.IsRealPlayer();
        }

        public void SetRewardItemList()
        {
            // The random-reward marker shows only when there is no fixed reward list and the
            // signal is not from a real player. A real player's signal with no rewards hides both
            // the marker and the item group.
            m_randReward.SetActive(m_pvpSignal.GetPVPSignalInfo().m_rewardList.Count == 0 &&
                                   !m_pvpSignal.IsRealPlayer());
            m_rewardItemGroup.SetActive(m_pvpSignal.GetPVPSignalInfo().m_rewardList.Count > 0);
            if (m_pvpSignal.GetPVPSignalInfo().m_rewardList.Count > 0)
            {
                // The reward controller gets the resource dictionary stored by SetSignalInfo.
                m_signalRewardCtrl.SetPVPSignalReward(m_pvpSignal.GetPVPSignalInfo(), m_resDict);
            }
        }

        public override string GetMenuItemName()
        {
            // Returns the name text written by SetSignalInfo, so it is only meaningful after that
            // call.
            return m_playerNameText1.text;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.PvpSignal;
        }

        public override Vector3 GetLossWarningButtonPos()
        {
            // Gives the world position of the SafetyButton inside the loss-warning button, not the
            // position of the button root.
            return m_lossWarningPos.position;
        }

        public override Vector2 GetLossWarningButtonSize()
        {
            return CommonUIUtil.GetRectTransformWorldSize(m_lossWarningPos);
        }

        private void OnRewardItemClick(CommonItemIconUIController ctrl)
        {
            // With no listeners attached, a click is dropped.
            if (EventOnRewardItemClick != null)
            {
                EventOnRewardItemClick(ctrl);
            }
        }

        protected void OnLossWarningButtonClick(bool isDanger)
        {
            if (EventOnLossWarningButtonClick != null)
            {
                // Passes this item along so that a shared handler can place its popup using
                // GetLossWarningButtonPos and GetLossWarningButtonSize.
                EventOnLossWarningButtonClick(isDanger, this);
            }
        }

        /// <summary>
        /// Writes one line for each distinct full ship-type name. For example, ids whose names come
        /// out as "X", "X", "Y" fill two slots, "X" and "Y", and every later slot is hidden.
        /// </summary>
        private void SetCaptainShipInfoUIItemList(PVPSignalInfo signalInfo)
        {
            var existTextSet = new HashSet<string>();
            var infoIndex = 0;
            // When the pool is empty, the template text itself is taken as slot 0, so no clone is
            // made for the first name.
            if (m_captainShipInfoUIItemList.Count == 0)
            {
                m_captainShipInfoUIItemList.Add(m_captainShipInfoTextTemp);
            }

            foreach (var npcShipTypeId in signalInfo.m_captainShipList)
            {
                var shipTypeName = StoreItemUIHelper.GetNpcShipFullTypeName(npcShipTypeId, 0);
                // HashSet.Add returns false for a name already shown, so duplicates do not take a
                // slot.
                if (existTextSet.Add(shipTypeName))
                {
                    if (infoIndex < m_captainShipInfoUIItemList.Count)
                    {
                        var captainShipInfoText = m_captainShipInfoUIItemList[infoIndex++];
                        captainShipInfoText.text = shipTypeName;
                        captainShipInfoText.gameObject.SetActive(true);
                    }
                    else
                    {
                        // The pool is too small, so a clone of the template is made under the list
                        // root. SetParent with false keeps its local layout. The clone is added to
                        // the pool so it can be reused next time.
                        var captainShipInfoTextItem = UnityEngine.Object.Instantiate(m_captainShipInfoTextTemp.gameObject);
                        captainShipInfoTextItem.transform.SetParent(m_captainShipListRootTrans, false);
                        m_captainShipInfoUIItemList.Add(captainShipInfoTextItem.GetComponent<Text>());

                        var addedItem = m_captainShipInfoUIItemList[infoIndex++];
                        addedItem.text = shipTypeName;
                        addedItem.gameObject.SetActive(true);
                    }
                }
            }

            //有多余的则设置为false
            for (; infoIndex < m_captainShipInfoUIItemList.Count; infoIndex++)
            {
                m_captainShipInfoUIItemList[infoIndex].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the single configured ship name of a manual-scene signal, using the shared slot
        /// pool.
        /// </summary>
        private void SetCaptainShipInfo(int scenePlayerShipId)
        {
            var shipTypeName = StoreItemUIHelper.GetShipConfName(scenePlayerShipId);
            if (m_captainShipInfoUIItemList.Count == 0)
            {
                // On first use here, a clone is made instead of using the template, and it is
                // added as slot 0.
                var eventTextItem = UnityEngine.Object.Instantiate(m_captainShipInfoTextTemp.gameObject);
                eventTextItem.transform.SetParent(m_captainShipListRootTrans, false);
                m_captainShipInfoUIItemList.Add(eventTextItem.GetComponent<Text>());
            }

            // Only slot 0 is written here. Any other slots are hidden.
            var captainShipInfoTextItem = m_captainShipInfoUIItemList[0];
            captainShipInfoTextItem.text = shipTypeName;
            captainShipInfoTextItem.gameObject.SetActive(true);
            for (var i = 1; i < m_captainShipInfoUIItemList.Count; i++)
            {
                m_captainShipInfoUIItemList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Built lazily from the six bound icons. The order of the array sets the ShipType mapping
        /// used in SetSignalInfo.
        /// </summary>
        CommonUIStateController[] AllowInShipIconList
        {
            get
            {
                if (m_allowInShipIconList == null)
                {
                    m_allowInShipIconList = new[]
                    {
                        m_allowInShipTypeFrigate, m_allowInShipTypeDestroyer, m_allowInShipTypeCruiser,
                        m_allowInShipTypeBattleCruiser, m_allowInShipTypeBattleShip, m_allowInShipTypeCarrier
                    };
                }

                return m_allowInShipIconList;
            }
        }
    }
}
