/*
 * Fills one menu-list entry for a guild sentry signal: a threat-level name and icon, a location
 * line, the target ship count, the tracking deviation distance, which ship classes may enter, and
 * one row per ship type with its count. SetGuildSentrySignalnfo drives all of it from a
 * GuildSentryInterestScene and a sprite resource dictionary. The per-type rows come from an
 * EasyObjectPool and are returned to it, so SetEasyPool must be called before any call that
 * changes the row count. When the signal sits at a guild building, the strike button's state is
 * read from the player's guild data for the current solar system.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildSentrySignalMenuItemUIController : MenuItemUIControllerBase
    {
        [AutoBind("./TargetInfo/Info/NameText")]
        public Text m_itemNameText;
        /// <summary>
        /// Bound to the same node as m_itemNameText; its UI state is switched by
        /// UpdateItemNameState according to the threat level.
        /// </summary>
        [AutoBind("./TargetInfo/Info/NameText")]
        public CommonUIStateController m_itemNameStateCtrl;
        [AutoBind("./Detail/SignalDetail/Location/ValueText")]
        public Text m_locationNameText;
        [AutoBind("./TargetInfo/Info/TargetShipCount/CountText")]
        public Text m_targetShipCountText;
        [AutoBind("./Detail/SignalDetail/DeviationDistance/ValueText")]
        public Text m_trackingDeviationDistance;

        [AutoBind("./Detail/AllowInTitle")]
        public GameObject m_allowInShipTypeTitleRoot;
        [AutoBind("./Detail/AllowInShipType")]
        public GameObject m_allowInShipTypeRoot;
        /// <summary>
        /// Bound to the same node as the allow-in strip, so a click anywhere on the strip raises
        /// EventOnAllowInShipButtonClick.
        /// </summary>
        [AutoBind("./Detail/AllowInShipType")]
        public ButtonEx m_allowInShipTypeButton;
        [AutoBind("./Detail/StrikeButton")]
        public ButtonEx m_strikeButton;

        [AutoBind("./Detail/ShipTypeInfoDetail/ItemBG")]
        public RectTransform m_shipTypeInfoDetaiRoot;

        [AutoBind("./Detail/AllowInShipType/Frigate")]
        public CommonUIStateController m_allowInShipTypeFrigate;
        [AutoBind("./Detail/AllowInShipType/Destroyer")]
        public CommonUIStateController m_allowInShipTypeDestroyer;
        [AutoBind("./Detail/AllowInShipType/Cruiser")]
        public CommonUIStateController m_allowInShipTypeCruiser;
        [AutoBind("./Detail/AllowInShipType/BattleCruiser")]
        public CommonUIStateController m_allowInShipTypeBattleCruiser;
        [AutoBind("./Detail/AllowInShipType/BattleShip")]
        public CommonUIStateController m_allowInShipTypeBattleShip;
        [AutoBind("./Detail/AllowInShipType/IndustryShip")]
        public CommonUIStateController m_allowInShipTypeIndustryShip;


        /// <summary>
        /// Raised with no arguments when the allow-in strip is clicked; listeners read the signal
        /// through GetGuildSentryInterestScene if they need it.
        /// </summary>
        public event Action EventOnAllowInShipButtonClick;
        const string AllowInImageUIState_AllowIn = "AllowIn";
        const string AllowInImageUIState_NotAllowIn = "NotAllowIn";
        /// <summary>
        /// Kept so that GetGuildSentryInterestScene can return it and SetStrikeButtonState can read
        /// its buildingType.
        /// </summary>
        GuildSentryInterestScene m_guildSentryInterestScene;
        /// <summary>
        /// Filled on first use by ShipLimitCtrlList and never rebuilt afterwards.
        /// </summary>
        CommonUIStateController[] m_shipLimitCtrlList;
        List<GuildSentrySignalShipTypeDetailItemUIController> m_shipTypeDetailInfos = new List<GuildSentrySignalShipTypeDetailItemUIController>();
        /// <summary>
        /// Recomputed on every SetGuildSentrySignalnfo call and then used to set the allow-in state
        /// of each ship class.
        /// </summary>
        public List<ShipType> m_shipTypeLimits;
        EasyObjectPool m_easyPool;
        /// <summary>
        /// Key used to ask the pool for a ship-type row object.
        /// </summary>
        const string ShipTypeDetailInfoItemName = "GuildSentrySignalShipTypeDetailItem";

        public void SetGuildSentrySignalnfo(GuildSentryInterestScene guildSentrySignalInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // This must be stored before the location branches run, because SetStrikeButtonState
            // reads buildingType from this field rather than from the parameter.
            this.m_guildSentryInterestScene = guildSentrySignalInfo;
            SetInstanceId(guildSentrySignalInfo.instanceId);
            // When no tracking level matches totalThreatValue, the name text, name state and icon
            // keep whatever values they already had.
            var trackingLevelInfo = StarMapUIHelper.GetGuildSentryTargetTrackingLevelInfo(guildSentrySignalInfo.totalThreatValue);
            if (trackingLevelInfo != null)
            {
                m_itemNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(trackingLevelInfo.NameStrKey);
                UpdateItemNameState(trackingLevelInfo.ID);
                m_itemIconImage.sprite = CommonUIUtil.GetSpriteFromCache
                (resDict, CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Scanner/", trackingLevelInfo.IconResPath), true);
            }


            // The location comes from the first non-zero source in a fixed order: quest, then
            // signal, then guild building, then scene config, else a generic in-space string. A
            // signal carrying both a quest and a signal id shows the quest. The strike button is
            // enabled first, and only the building branch may then disable it.
            ConfigDataSceneInfo configDataSceneInfo = null;
            m_strikeButton.interactable = true;
            if (guildSentrySignalInfo.questId != 0)
            {
                var questInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(guildSentrySignalInfo.questId);
                m_locationNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questInfo.NameStrKey);
                configDataSceneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(questInfo.QuestSceneId);

            }
            else if (guildSentrySignalInfo.signalId != 0)
            {
                var signalInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSignalInfo(guildSentrySignalInfo.signalId);
                m_locationNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(signalInfo.NameStrKey);
                configDataSceneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(signalInfo.SceneId);
            }
            else if (guildSentrySignalInfo.buildingType != GuildBuildingType.None)
            {
                m_locationNameText.text = GuildUIHelper.GetGuildBuildingName(guildSentrySignalInfo.buildingType);
                var buildingInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)guildSentrySignalInfo.buildingType);
                // Only the first entry in the building's scene list chooses the scene config, and
                // that scene config controls whether the allow-in strip is shown.
                configDataSceneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(buildingInfo.SceneIdList[0]);
                SetStrikeButtonState();
            }
            else if (guildSentrySignalInfo.sceneConfigId != 0)
            {
                configDataSceneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(guildSentrySignalInfo.sceneConfigId);
                m_locationNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataSceneInfo.NameStrKey);
            }
            else
            {
                // No scene config is resolved on this path, so the allow-in strip and its title
                // are hidden below.
                m_locationNameText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildSentrySignalInSpace);
            }

            m_targetShipCountText.text = guildSentrySignalInfo.shipCount.ToString();
            m_trackingDeviationDistance.text = StringFormatUtil.ConvertDistanceWithKmeterUnitToString(guildSentrySignalInfo.trackingDeviationDistance);
            m_shipTypeLimits = GuildUIHelper.GetGuildSentryShipLimitTypes(guildSentrySignalInfo);

            // The ship-class strip is shown only when one of the quest, signal, building or
            // scene-config branches produced a scene config.
            if (configDataSceneInfo != null)
            {
                UnityUtil.SetGameObjectActive(m_allowInShipTypeRoot, true);
                UnityUtil.SetGameObjectActive(m_allowInShipTypeTitleRoot, true);
                for (int i = 0; i < ShipLimitCtrlList.Length; i++)
                {
                    // Array index i is checked as ShipType value i + 1. For example, index 0
                    // (Frigate) is tested as (ShipType)1 and index 5 (IndustryShip) as
                    // (ShipType)6, so the order of ShipLimitCtrlList has to match these values.
                    ShipLimitCtrlList[i].SetToUIStateExtra(CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(m_shipTypeLimits, (ShipType)(i + 1)) ? AllowInImageUIState_AllowIn : AllowInImageUIState_NotAllowIn, false, true, null);
                }
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_allowInShipTypeRoot, false);
                UnityUtil.SetGameObjectActive(m_allowInShipTypeTitleRoot, false);
            }

            var shipTypeDict = guildSentrySignalInfo.m_shipTypeDict;
            // Resizes the row list to exactly one row per dictionary entry, so the index used in
            // the loop below stays in range.
            PrepareShipTypeDetailInfo(shipTypeDict.Count);

            // The listener is registered by field name on every call.
            SetButtonClickListener("m_allowInShipTypeButton", OnAllowInShipTypeButtonClick);
            int index = 0;
            foreach (var shipTypeNumberPair in shipTypeDict)
            {
                // Rows are filled in the dictionary's enumeration order, so the row order follows
                // that order and not ShipType order.
                m_shipTypeDetailInfos[index].UpdateShipTypeDetailInfo(shipTypeNumberPair.Key, shipTypeNumberPair.Value, resDict);
                index++;
            }
        }

        public void SetEasyPool(EasyObjectPool pool)
        {
            m_easyPool = pool;
        }

        public override string GetMenuItemName()
        {
            return m_itemNameText.text;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.GuildSentrySignal;
        }

        public GuildSentryInterestScene GetGuildSentryInterestScene()
        {
            return m_guildSentryInterestScene;
        }

        void OnAllowInShipTypeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnAllowInShipButtonClick!=null)
            {
                EventOnAllowInShipButtonClick();
            }
        }

        /// <summary>
        /// Makes the row count equal to count by trimming from the end or by taking new objects
        /// from the pool. For example, with 5 rows and a count of 2, the last 3 rows go back to the
        /// pool. With 1 row and a count of 4, 3 objects are fetched. With a count of 0, every row
        /// is returned. Only one of the two loops does any work on a given call.
        /// </summary>
        void PrepareShipTypeDetailInfo(int count)
        {
            int currCount = m_shipTypeDetailInfos.Count;
            while (currCount > count)
            {
                var item = m_shipTypeDetailInfos[m_shipTypeDetailInfos.Count - 1];
                m_shipTypeDetailInfos.Remove(item);
                m_easyPool.ReturnObjectToPool(item.gameObject, true);
                currCount--;
            }

            while (currCount < count)
            {
                var go = m_easyPool.GetObjectFromPool(ShipTypeDetailInfoItemName);
                var item = go.GetComponent<GuildSentrySignalShipTypeDetailItemUIController>();
                // A pooled object may not have its controllers created yet, so they are built on
                // the spot and the component is looked up again.
                if (item == null)
                {
                    PrefabControllerCreater.CreateAllControllers(go);
                    item = go.GetComponent<GuildSentrySignalShipTypeDetailItemUIController>();
                }
                // Passing false keeps the row's local position and scale, so it lays out under the
                // detail root as authored.
                item.transform.SetParent(m_shipTypeInfoDetaiRoot, false);
                m_shipTypeDetailInfos.Add(item);
                currCount++;
            }
        }

        /// <summary>
        /// Leaves the strike button enabled unless the player's guild has solar-system info for the
        /// current system and either has no building of the signal's building type there, or that
        /// building's battle has ended in an attacker or defender win. Missing solar-system info
        /// and a missing battle record both fall through to enabled.
        /// </summary>
        void SetStrikeButtonState()
        {
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var guildLB = playerContext.GetLBGuild();
            var guildSolarSystemInfo = guildLB.GetGuildSolarSystemInfo(playerContext.CurrSolarSystemId);
            if (guildSolarSystemInfo != null)
            {
                var guidBuildingInfo = guildSolarSystemInfo.GetGuildBuildingByType(m_guildSentryInterestScene.buildingType, false);
                if (guidBuildingInfo == null)
                {
                    m_strikeButton.interactable = false;
                    return;
                }

                var progressInfo = guildSolarSystemInfo.GetBattleInfoByBattleInstanceId(guidBuildingInfo.m_battleInstanceId);
                if (progressInfo != null)
                {
                    if (progressInfo.Status == (int)GuildBattleStatus.GuildBattleStatus_AtkWin||
                        progressInfo.Status == (int)GuildBattleStatus.GuildBattleStatus_DefWin)
                    {
                        m_strikeButton.interactable = false;
                        return;
                    }
                }

            }

            m_strikeButton.interactable = true;
        }

        /// <summary>
        /// Levels 2, 3 and 4 map to the Low, Middle and High states. Level 1 and any other value
        /// leave the current state unchanged, so a state set by an earlier call can carry over.
        /// </summary>
        void UpdateItemNameState(int level)
        {
            switch (level)
            {
                case 1: break;
                case 2:
                    {
                        m_itemNameStateCtrl.SetToUIStateExtra("Low");
                    }
                    break;
                case 3:
                    {
                        m_itemNameStateCtrl.SetToUIStateExtra("Middle");
                    }
                    break;
                case 4:
                    {
                        m_itemNameStateCtrl.SetToUIStateExtra("High");
                    }
                    break;
            }
        }

        /// <summary>
        /// Lists the six allow-in controls in a fixed order. The position in this array is the
        /// ShipType value minus one, as used in the allow-in loop.
        /// </summary>
        CommonUIStateController[] ShipLimitCtrlList
        {
            get
            {
                if(m_shipLimitCtrlList == null)
                {
                    m_shipLimitCtrlList = new CommonUIStateController[]
                    {
                        m_allowInShipTypeFrigate,
                        m_allowInShipTypeDestroyer,
                        m_allowInShipTypeCruiser,
                        m_allowInShipTypeBattleCruiser,
                        m_allowInShipTypeBattleShip,
                        m_allowInShipTypeIndustryShip
                    };
                }
                return m_shipLimitCtrlList;
            }
        }
    }

    /// <summary>
    /// One pooled row showing the icon and the count for a single ship type. It is filled by
    /// UpdateShipTypeDetailInfo.
    /// </summary>
    public sealed class GuildSentrySignalShipTypeDetailItemUIController : UIControllerBase
    {
        [AutoBind("./CountText")]
        public Text CountText;

        [AutoBind("./ShipTypeImage")]
        public Image ShipTypeImage;

        /// <summary>
        /// The icon is looked up from the ship type and taken from the shared resource dictionary.
        /// The count is written as a plain integer.
        /// </summary>
        public void UpdateShipTypeDetailInfo(ShipType shipType, int shipCount, Dictionary<string, UnityEngine.Object> resDict)
        {
            ShipTypeImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict,
                        ClientStoreItemBaseHelper.GetShipTypeIconByShipType(shipType), true);
            CountText.text = shipCount.ToString();                       
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }
    }
}
