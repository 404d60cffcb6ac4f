/*
 * Fills one menu entry for a delegated signal mission: its name, icon, allowed ship types,
 * headline reward with bonus, countdown and two reward lists. OnBindFiledsCompleted caches the
 * reward list controllers and the default reward sprite. SetDelegateSignalInfo stores the signal
 * and the resource dictionary, fills the header and then calls SetRewardBouus.
 * SetDelegateSignalItemInfo reads that stored state, so it must come after SetDelegateSignalInfo.
 * Update polls expiry every frame, and clicks on reward items in both lists are passed on through
 * a single event.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DelegateSignalMenuItemUIController : MenuItemUIControllerBase
    {
        /// <summary>
        /// Raised for clicks on items in either the main or the extra reward list. Clear sets it to
        /// null, so listeners must subscribe again each time the item is reused.
        /// </summary>
        public event System.Action<CommonItemIconUIController> EventOnSignalRewardItemClick;

        /// <summary>
        /// State names applied to each ship-type indicator by the loop in SetDelegateSignalInfo.
        /// </summary>
        private const string AllowInImageUIState_AllowIn = "AllowIn";
        private const string AllowInImageUIState_NotAllowIn = "NotAllowIn";

        [AutoBind("./TargetInfo/Info/TextGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_signalNameText;

        [AutoBind("./TargetInfo/Info/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_iconImage;

        [AutoBind("./TargetInfo/Info/ItemIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_rewardIconImage;

        /// <summary>
        /// Background behind the headline reward icon. SetDelegateMineralBGState picks its state
        /// from the mineral sub-rank, or "Empty" when there is no mineral.
        /// </summary>
        [AutoBind("./TargetInfo/Info/IconBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_iconBGImageStateCtrl;

        /// <summary>
        /// The count label is bound twice, once as text and once as a state controller, which
        /// SetRewardBouus switches between "Green", "Red" and "Normal".
        /// </summary>
        [AutoBind("/TargetInfo/Info/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_rewardCountText;

        [AutoBind("/TargetInfo/Info/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rewardCountStateCtrl;

        [AutoBind("./TargetInfo/Info/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_signalTimeText;

        [AutoBind("./TargetInfo/Info/LvText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_requireLevelText;

        [AutoBind("./Detail/MissionDetail/MissionText/DetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_signalTargetDetail01;

        [AutoBind("./Detail/MissionDetail/MissionText2/DetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_signalTargetDetail02;

        /// <summary>
        /// One of six ship-type indicators. ShipLimitCtrlList orders them so that index i stands
        /// for ShipType value i + 1.
        /// </summary>
        [AutoBind("./Detail/AllowInShipType/Frigate", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeFrigate;

        [AutoBind("./Detail/AllowInShipType/Destroyer", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeDestroyer;

        [AutoBind("./Detail/AllowInShipType/Cruiser", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeCruiser;

        [AutoBind("./Detail/AllowInShipType/BattleCruiser", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeBattleCruiser;

        [AutoBind("./Detail/AllowInShipType/BattleShip", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeBattleShip;

        [AutoBind("./Detail/AllowInShipType/IndustryShip", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allowInShipTypeIndustryShip;

        [AutoBind("./Detail/AssignButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_assignButton;

        [AutoBind("./Detail/AssignButton/BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_assignRectButton;

        [AutoBind("./Detail/AllowInShipType", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_allowInShipTypeButton;

        [AutoBind("./Detail/Reward", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_rewardObj;

        [AutoBind("./Detail/ExtraReward", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_extraRewardObj;

        [AutoBind("./Detail/Reward/TextTitle/RewardBonus", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_rewardBonusButton;

        /// <summary>
        /// Bonus badge. It is hidden at bind time and shown only when the combined buff rate
        /// reaches 1% in either direction.
        /// </summary>
        [AutoBind("./Detail/Reward/TextTitle/RewardBonus", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rewardBonusStateCtrl;

        [AutoBind("./Detail/Reward/TextTitle/RewardBonus/BonusText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_rewardBonusText;

        /// <summary>
        /// Reward list controllers taken from m_rewardObj and m_extraRewardObj at bind time; both
        /// forward item clicks to OnSignalRewardItemClick.
        /// </summary>
        private CommonRewardMoneyItemsUIController m_signalRewardCtrl;
        private CommonRewardMoneyItemsUIController m_extraRewardCtrl;

        /// <summary>
        /// Filled on first access by ShipLimitCtrlList.
        /// </summary>
        private CommonUIStateController[] m_shipLimitCtrlList;

        /// <summary>
        /// Signal currently shown, set by SetDelegateSignalInfo. While it is null, Update does
        /// nothing.
        /// </summary>
        private LBSignalDelegateBase m_delegateSignal;
        /// <summary>
        /// Resource dictionary passed in by the caller, keyed by full resource path and used for
        /// every icon lookup.
        /// </summary>
        private Dictionary<string, Object> m_IconSpriteDic;

        /// <summary>
        /// True when the config ExpiryTime is nonzero. It decides whether Update drives the
        /// countdown or hides the time text.
        /// </summary>
        bool m_hasSignalLiftTime = false;

        /// <summary>
        /// Headline reward before any bonus; SetRewardBouus scales it only for display and never
        /// changes the stored value.
        /// </summary>
        int m_rewardCount;
        /// <summary>
        /// Sprite captured from m_rewardIconImage at bind time, so fight signals can put it back
        /// after a mineral signal has replaced it.
        /// </summary>
        Sprite m_bindCurrencyIcon;

        /// <summary>
        /// Runs once the AutoBind fields are set. The bonus badge starts hidden until
        /// SetRewardBouus finds a rate large enough to show.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_signalRewardCtrl = m_rewardObj.GetComponent<CommonRewardMoneyItemsUIController>();
            m_extraRewardCtrl = m_extraRewardObj.GetComponent<CommonRewardMoneyItemsUIController>();
            // Must be captured before any mineral signal overwrites the sprite.
            m_bindCurrencyIcon = m_rewardIconImage.sprite;
            m_rewardBonusStateCtrl.gameObject.SetActive(false);
        }

        /// <summary>
        /// Both lists share one handler, so subscribers cannot tell from the event which list was
        /// clicked.
        /// </summary>
        public override void RegistAllEvent()
        {
            m_signalRewardCtrl.EventOnRewardItemClick += OnSignalRewardItemClick;
            m_extraRewardCtrl.EventOnRewardItemClick += OnSignalRewardItemClick;
        }

        /// <summary>
        /// Resets the countdown flag, drops all external subscribers and clears both reward lists
        /// before the base reset.
        /// </summary>
        public override void Clear()
        {
            m_hasSignalLiftTime = false;
            EventOnSignalRewardItemClick = null;
            m_signalRewardCtrl.Clear();
            m_extraRewardCtrl.Clear();
            base.Clear();
        }

        /// <summary>
        /// Both reward lists draw their item icons from the same pool.
        /// </summary>
        public void SetEasyPool(EasyObjectPool pool)
        {
            m_signalRewardCtrl.SetEasyPool(pool);
            m_extraRewardCtrl.SetEasyPool(pool);
        }

        public LBSignalDelegateBase GetLBSignal()
        {
            return m_delegateSignal;
        }

        /// <summary>
        /// Fills the target text and both reward lists for the stored signal. The string from
        /// TargetStrKey is used as-is for fight signals. For mineral signals it is a format string
        /// taking count and mineral name, and for transport signals it takes jump distance and
        /// solar system name.
        /// </summary>
        public void SetDelegateSignalItemInfo() 
        {
            var confInfo = m_delegateSignal.GetConfInfo();
            var strTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(confInfo.TargetStrKey);
            // Other signal types leave the target text and main reward list as they were.
            switch (m_delegateSignal.GetSignalType())
            {
                case SignalType.SignalType_DelegateFight:
                    {
                        m_signalTargetDetail01.text = strTable;
                        var monsterDropInfo = confInfo.MonsterDropInfo;
                        m_signalRewardCtrl.SetMonsterDropInfo(monsterDropInfo, m_IconSpriteDic);
                        break;
                    }
                case SignalType.SignalType_DelegateMineral:
                    {
                        // The cast with "as" relies on the signal type matching the concrete
                        // class; a mismatch gives null and the next call throws.
                        var mineralSignal = m_delegateSignal as LBSignalDelegateMineral;
                        var confData = ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(mineralSignal.GetMineralType());
                        var mineralNmae = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(confData.NameStrKey);
                        // Placeholder {0} receives the mineral count and {1} the localized mineral
                        // name.
                        m_signalTargetDetail01.text = string.Format(strTable, mineralSignal.GetMineralCount(), mineralNmae);
                        m_signalRewardCtrl.SetMineralRewardInfo(confData, mineralSignal.GetMineralCount(), m_IconSpriteDic);
                        break;
                    }
                case SignalType.SignalType_DelegateTransport:
                    {
                        var transportSignal = m_delegateSignal as LBSignalDelegateTransport;
                        var distance = transportSignal.GetJumpDistance();
                        // The destination system is looked up from the galaxy data so the target
                        // text can show its name next to the jump distance.
                        var solarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(transportSignal.GetDestSolarSystemId());
                        m_signalTargetDetail01.text = string.Format(strTable, distance, StarMapUIHelper.GetSolarSystemName(solarSystemInfo));
                        var dropConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(transportSignal.GetProcessDropInfoId());
                        m_signalRewardCtrl.SetItemDropInfoByDropConfig(dropConfInfo, m_IconSpriteDic, false);
                        break;
                    }
            }
            // Extra rewards come from the config ItemDropInfoId. When the loader returns null, the
            // whole extra reward block is hidden.
            var extraDropInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(confInfo.ItemDropInfoId);
            if(extraDropInfo == null)
            {
                m_extraRewardObj.SetActive(false);
            }
            else
            {
                m_extraRewardObj.SetActive(true);
                m_extraRewardCtrl.SetItemDropInfoByDropConfig(extraDropInfo, m_IconSpriteDic, false);
            }
        }

        /// <summary>
        /// Sets the item's instance id and stores the signal and dictionary for later calls. It
        /// then fills the icon, name, ship-type indicators and headline reward, and finishes by
        /// computing the bonus.
        /// </summary>
        public void SetDelegateSignalInfo(int currSSId, LBSignalDelegateBase delSignal, Dictionary<string, Object> resDict)
        {
            SetInstanceId(delSignal.GetInstanceId());
            var confInfo = delSignal.GetConfInfo();
            m_delegateSignal = delSignal;
            m_IconSpriteDic = resDict;
            // A zero ExpiryTime means the signal never expires, and Update then hides the time
            // text.
            m_hasSignalLiftTime = delSignal.GetConfInfo().ExpiryTime != 0;
            // The icon path is built from a fixed folder plus the config icon name. resDict must
            // contain that key, because the dictionary indexer throws KeyNotFoundException
            // otherwise.
            var iconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Scanner/", confInfo.IconResPath);
            m_iconImage.sprite = resDict[iconResPath] as Sprite;
            m_signalNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(confInfo.NameStrKey);

            // The level requirement is always hidden for this kind of entry.
            m_requireLevelText.gameObject.SetActive(false);

            // Index i is checked against ShipType value i + 1, so the frigate indicator at index 0
            // reflects ShipType value 1. Changing the array order would mislabel the indicators.
            for (int i = 0; i < ShipLimitCtrlList.Length; i++)
            {
                ShipLimitCtrlList[i].SetToUIStateExtra(
                    CommonLogicUtil.IsMatchShipTypeLimitForHiredCaptainShip(
                        m_delegateSignal.GetValidShipTypeList(),
                        (ShipType)(i + 1)) ?
                        AllowInImageUIState_AllowIn : AllowInImageUIState_NotAllowIn, false, true);
            }

            // Only fight and mineral signals show a headline reward; every other type hides the
            // icon, count and background.
            switch (delSignal.GetSignalType())
            {
                case SignalType.SignalType_DelegateFight:
                    {
                        m_rewardIconImage.gameObject.SetActive(true);
                        m_rewardCountText.gameObject.SetActive(true);
                        m_iconBGImageStateCtrl.gameObject.SetActive(true);
                        // Passing null selects the "Empty" background, as fight rewards have no
                        // mineral rank.
                        SetDelegateMineralBGState(null);
                        var fightSignal = delSignal as LBSignalDelegateFight;
                        // Restores the cached currency sprite, because this reused item may last
                        // have shown a mineral icon.
                        m_rewardIconImage.sprite = m_bindCurrencyIcon;
                        m_rewardCount = fightSignal.GetExpectBindMoneyReward();
                        m_rewardCountText.text = m_rewardCount.ToString();
                        break;
                    }
                case SignalType.SignalType_DelegateMineral:
                    {
                        m_rewardIconImage.gameObject.SetActive(true);
                        m_rewardCountText.gameObject.SetActive(true);
                        m_iconBGImageStateCtrl.gameObject.SetActive(true);
                        var mineralSignal = delSignal as LBSignalDelegateMineral;
                        // Background state follows the sub-rank of the mineral type being
                        // requested.
                        SetDelegateMineralBGState(ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(mineralSignal.GetMineralType()));
                        var itemIconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Mineral, mineralSignal.GetMineralType());
                        m_rewardIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, itemIconResPath, true);
                        m_rewardCount = mineralSignal.GetMineralCount();
                        m_rewardCountText.text = m_rewardCount.ToString();
                        break;
                    }
                default:
                    {

                        m_rewardIconImage.gameObject.SetActive(false);
                        m_rewardCountText.gameObject.SetActive(false);
                        m_iconBGImageStateCtrl.gameObject.SetActive(false);
                        break;
                    }
            }
            // Called without a list, so the buffs are fetched from the player context. It also
            // rewrites the count text from m_rewardCount.
            SetRewardBouus();
        }

        /// <summary>
        /// Adds the first effect value of every DelegateMissionPoolCount or PlayerSovereignty buff
        /// into one rate and shows the scaled count. Example: with m_rewardCount 1000, a rate of
        /// 0.15 shows 1150 in green and a rate of -0.2 shows 800 in red. Any rate between -0.01 and
        /// 0.01 shows 1000 and hides the badge.
        /// </summary>
        public void SetRewardBouus(List<VirtualBuffDesc> buffList=null)
        {
            // A supplied list skips the lookup. Otherwise the player context must be a
            // ProjectXPlayerContext whose signal block is a LogicBlockSignalClient, or the casts
            // fail.
            var delegateBuffList = buffList??((LogicBlockSignalClient)(GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSignal()).GetVirtualBuffsInfluenceToDelegateMission(m_delegateSignal);
            var finalExtraRate = 0f;
            foreach (var item in delegateBuffList)
            {
                switch (item.m_bufType)
                {
                    case VirtualBufType.DelegateMissionPoolCount:
                    case VirtualBufType.PlayerSovereignty:
                        // Only element 0 of each buff's effect list counts, so each matching buff
                        // needs at least one value.
                        finalExtraRate += item.m_bufEffectValueList[0];
                        break;
                    default:
                        break;
                }
            }
            // The ±0.01 threshold treats tiny rates as no bonus at all.
            if(finalExtraRate >= 0.01f)
            {
                m_rewardBonusStateCtrl.gameObject.SetActive(true);
                m_rewardBonusStateCtrl.SetToUIStateExtra("Green");
                // A positive rate gets an explicit "+" between label and percentage; the negative
                // branch inserts none.
                m_rewardBonusText.text = string.Format("{0}+{1}", StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RewardBonus), StringFormatUtil.ConvertFloatToPercentageString(finalExtraRate));
                // The int cast truncates toward zero, e.g. 333 × 1.15 ≈ 382.95 displays as 382.
                m_rewardCountText.text = ((int)(m_rewardCount * (1 + finalExtraRate))).ToString();
                m_rewardCountStateCtrl.SetToUIStateExtra("Green");
            }
            else if(finalExtraRate<=-0.01f)
            {
                m_rewardBonusStateCtrl.gameObject.SetActive(true);
                m_rewardBonusStateCtrl.SetToUIStateExtra("Red");
                m_rewardCountStateCtrl.SetToUIStateExtra("Red");
                m_rewardCountText.text = ((int)(m_rewardCount * (1 + finalExtraRate))).ToString();
                m_rewardBonusText.text = string.Format("{0}{1}", StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RewardBonus), StringFormatUtil.ConvertFloatToPercentageString(finalExtraRate));
            }
            else
            {
                m_rewardCountStateCtrl.SetToUIStateExtra("Normal");
                m_rewardCountText.text = m_rewardCount.ToString();
                m_rewardBonusStateCtrl.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Days carry a "d" suffix and the other parts have no zero padding, e.g. 1, 2, 5, 9
        /// becomes "1d:2:5:9".
        /// </summary>
        public override void SetRemainingTimeInfo(int days, int hours, int minutes, int seconds)
        {
            m_signalTimeText.gameObject.SetActive(true);
            m_signalTimeText.text = string.Format("{0}d:{1}:{2}:{3}", days.ToString(), hours.ToString(), minutes.ToString(), seconds.ToString());
        }

        public override void DisableRemainingTimeInfo()
        {
            m_signalTimeText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns whatever the name label shows, which is set by SetDelegateSignalInfo.
        /// </summary>
        public override string GetMenuItemName()
        {
            return m_signalNameText.text;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.DelegateSignal;
        }

        /// <summary>
        /// For expiring signals, asks QuestUIHelper each frame whether time is up and for the
        /// countdown label. On timeout the assign Button component is disabled and the last label
        /// stays; otherwise the button is re-enabled and the label refreshed.
        /// </summary>
        void Update()
        {
            if(m_delegateSignal == null)
            {
                return;
            }
            if(m_hasSignalLiftTime)
            {
                m_signalTimeText.gameObject.SetActive(true);
                string timeText = null;
                float spaceForExpiry;
                if(QuestUIHelper.IsSignalTimeout(m_delegateSignal,out timeText,out spaceForExpiry))
                {
                    // Only the Button component is disabled, so the button object stays visible.
                    m_assignButton.enabled = false;
                }
                else
                {
                    m_assignButton.enabled = true;
                    m_signalTimeText.text = timeText;
                }
            }
            else
            {
                // Checking activeSelf first avoids calling SetActive every frame once the text is
                // already hidden.
                if (m_signalTimeText.gameObject.activeSelf)
                {
                    m_signalTimeText.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Passes clicks from either reward list to external listeners, if any are subscribed.
        /// </summary>
        void OnSignalRewardItemClick(CommonItemIconUIController ctrl)
        {
            if (EventOnSignalRewardItemClick != null)
                EventOnSignalRewardItemClick(ctrl);
        }

        /// <summary>
        /// Sub-ranks S1 to S5 map to state names with the same text; null or any other rank gives
        /// "Empty".
        /// </summary>
        void SetDelegateMineralBGState(ConfigDataMineralTypeInfo mineralTypeInfo)
        {
            string bgStateName = "Empty";
            if(mineralTypeInfo !=null)
            {
                switch (mineralTypeInfo.SubRank)
                {
                    case SubRankType.SubRankType_S1:
                        {
                            bgStateName = "SubRankType_S1";
                            break;
                        }
                    case SubRankType.SubRankType_S2:
                        {
                            bgStateName = "SubRankType_S2";
                            break;
                        }
                    case SubRankType.SubRankType_S3:
                        {
                            bgStateName = "SubRankType_S3";
                            break;
                        }
                    case SubRankType.SubRankType_S4:
                        {
                            bgStateName = "SubRankType_S4";
                            break;
                        }
                    case SubRankType.SubRankType_S5:
                        {
                            bgStateName = "SubRankType_S5";
                            break;
                        }
                    default:
                        break;
                }
            }
            m_iconBGImageStateCtrl.SetToUIStateExtra(bgStateName);
        }

        /// <summary>
        /// Built on first access from the six indicator fields. Their order must match ShipType
        /// values 1 to 6 as used by the loop in SetDelegateSignalInfo.
        /// </summary>
        CommonUIStateController[] ShipLimitCtrlList
        {
            get
            {
                if (m_shipLimitCtrlList == null)
                {
                    m_shipLimitCtrlList = new CommonUIStateController[]
                    {
                    m_allowInShipTypeFrigate,
                    m_allowInShipTypeDestroyer,
                    m_allowInShipTypeCruiser,
                    m_allowInShipTypeBattleCruiser,
                    m_allowInShipTypeBattleShip,
                    m_allowInShipTypeIndustryShip,
                    };
                }
                return m_shipLimitCtrlList;
            }
        }
    }
}
