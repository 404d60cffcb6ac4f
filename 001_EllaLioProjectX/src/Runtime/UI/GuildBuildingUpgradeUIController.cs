/*
 * Fills a guild building upgrade panel with the current and next level, the building icon, the
 * requirement text, the upgrade time, the cost item and up to three effect comparison rows.
 * OnBindFiledsCompleted must run before any update, because it creates the cost item icon under
 * its dummy, builds a fixed pool of effect rows and closes the detail tip panel.
 * UpdateGuildBuildingUpgradePanel reads the level configs for the current level and the next one,
 * shows as many pooled rows as the next level has effects, and fills each row. Clicking the cost
 * icon raises EventOnCostItemClick with the item id stored by the last update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime;
using UnityEngine.SceneManagement;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using EllaLio.ProjectX;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingUpgradeUIController : ZendaNex.Runtime.UI.UIControllerBase
    {
        [AutoBind("./ContentGroup/GuildBuildingUpgradeGroup/UpgradeEffectRoot", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform UpgradeEffectRoot;
        [AutoBind("./ContentGroup/GuildBuildingUpgradeGroup/CostGroup/CostText/CommonItemDummy", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform UpgradeCostItemDummy;
        [AutoBind("./ContentGroup/GuildBuildingUpgradeGroup/LevelInfo/NameText/NumberRightText", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text LevelInfoNumberRightText;
        [AutoBind("./ContentGroup/GuildBuildingUpgradeGroup/LevelInfo/NameText/NumberLeftText", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text LevelInfoNumberLeftText;
        [AutoBind("./ContentGroup/GuildBuildingUpgradeGroup/LevelInfo/NameText", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text LevelInfoNameText;
        [AutoBind("./ContentGroup/GuildBuildingUpgradeGroup/CostGroup/CostText/CostNumberText", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text CostNumberText;
        [AutoBind("./ContentGroup/GuildBuildingUpgradeGroup/UpgradeTimeGroup/UpgradeTimeTitleText/UpgradeTimeText", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text UpgradeTimeText;
        [AutoBind("./ContentGroup/BuildingIconImage", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Image BuildingIconImage;
        [AutoBind("./ContentGroup/GuildBuildingUpgradeGroup/ConditionGroup/ConditionTitleText/ConditionText", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text ConditionText;
        [AutoBind("./ContentGroup/Buttons/UpgradeButton", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UpgradeButton;
        [AutoBind("./BlackBGImage", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackGroupButton;
        /// <summary>
        /// Bound to the same object as ConditionText, so changing this state controller's state
        /// restyles the condition text itself.
        /// </summary>
        [AutoBind("./ContentGroup/GuildBuildingUpgradeGroup/ConditionGroup/ConditionTitleText/ConditionText", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_conditionStateCtrl;
        [AutoBind("./BGImages/TitleText/TipsButton", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tipButton;
        [AutoBind("./BGImages/CloseButton", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        [AutoBind("./DetailInfoPanel", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_tipWindowStateCtrl;
        [AutoBind("./DetailInfoPanel/CloseButton", ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tipWindowCloseButton;

        /// <summary>
        /// Raised by OnCostItemClick with m_costItemId, the deploy item of the level most recently
        /// shown.
        /// </summary>
        public event Action<int> EventOnCostItemClick;

        /// <summary>
        /// State names on m_tipWindowStateCtrl, shared by GetTipWindowUIProcess and the reset at
        /// bind time.
        /// </summary>
        const string StatePanelOpen = "PanelOpen";
        const string StatePanelClose = "PanelClose";

        /// <summary>
        /// Row pool filled once at bind time with MaxUpgradeItemCount entries and reused by every
        /// update rather than rebuilt.
        /// </summary>
        List<GuildBuildingUpgradeEffectItemUIController> m_upgradeEffetItemList = new List<GuildBuildingUpgradeEffectItemUIController>();

        /// <summary>
        /// Set on each update from the next level's DeployItemId and stays 0 until the first
        /// update.
        /// </summary>
        int m_costItemId;
        CommonItemIconUIController m_upgradeCostItemCtrl;

        /// <summary>
        /// Size of the effect row pool; if a level has four effects, rows 0 to 2 are filled and the
        /// fourth is skipped by the bounds check in the update loop.
        /// </summary>
        const int MaxUpgradeItemCount = 3;

        /// <summary>
        /// Needs OnBindFiledsCompleted to have run, since it uses m_upgradeCostItemCtrl and the row
        /// pool; resDict is the cache the building sprite and the cost icon are read from.
        /// </summary>
        public void UpdateGuildBuildingUpgradePanel(GuildBuildingInfo guildBuildingInfo, int solarSystemId, Dictionary<string, UnityEngine.Object> resDict)
        {
            // level
            int currLevel = guildBuildingInfo.m_level;
            // The panel always previews exactly one level up, and nextLevelConf fields are read
            // without a null check, so a config entry must exist for level + 1.
            int nextLevel = currLevel + 1;
            // building image
            BuildingIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, GuildUIHelper.GetGuildBuildingBigDisplayResPath(guildBuildingInfo.m_buildingType, guildBuildingInfo.m_level), true);
            // level info
            LevelInfoNameText.text = GuildUIHelper.GetGuildBuildingName(guildBuildingInfo.m_buildingType);
            // One format string serves both sides, so at level 3 the left text shows it formatted
            // with 3 and the right with 4.
            string lvStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Level);
            LevelInfoNumberLeftText.text = string.Format(lvStr, currLevel);
            LevelInfoNumberRightText.text = string.Format(lvStr, nextLevel);

            var currLevelConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(guildBuildingInfo.m_buildingType, currLevel);
            var nextLevelConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(guildBuildingInfo.m_buildingType, nextLevel);

            // upgrade require check
            string reasonString;
            // The reason string is shown whether or not the check passes; only the text's state
            // differs.
            bool canUpgrade = GuildUIHelper.CheckGuildBuildUpdateRequirement(solarSystemId, guildBuildingInfo, out reasonString);
            ConditionText.text = reasonString;
            if (!canUpgrade)
            {
                // A failed requirement check puts the condition text into the "Red" state, and a
                // passing one into "Normal".
                m_conditionStateCtrl.SetToUIStateExtra("Red", false, true);
            }
            else
            {
                m_conditionStateCtrl.SetToUIStateExtra("Normal", false, true);
            }
            // upgrade time
            UpgradeTimeText.text = StringFormatUtil.ConvertTimeSecondToFormatTimeWithUnit(nextLevelConf.DeployTime);
            // icon item
            m_costItemId = nextLevelConf.DeployItemId;
            // The icon is built from a store item made from the next level's deploy item id, not
            // from an item the guild actually holds.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, nextLevelConf.DeployItemId, false, false, 1),
                m_upgradeCostItemCtrl, resDict, false, false);
            // compare info
            var lbGuild = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();
            var selfGuild = lbGuild.GetSelfGuild();
            var lbItem = selfGuild.GetItemInfoByItemId(StoreItemType.StoreItemType_Normal, nextLevelConf.DeployItemId);
            // If the guild holds 5 of the item, the text reads "5/1"; a missing entry or a count
            // of 0 both show a red 0 over 1.
            if (null != lbItem && lbItem.GetItemCount() > 0)
            {
                CostNumberText.text = $"{lbItem.GetItemCount()}/1";
            }
            else
            {
                CostNumberText.text = "<color=#ff0000>0</color>/1";
            }
            // Shows the first N rows for the N effects of the next level and hides the rest before
            // they are filled.
            PrepareUpgradeGainItems(nextLevelConf.GuildLogicEffectList.Count);
            for (int i = 0; i < nextLevelConf.GuildLogicEffectList.Count; i++)
            {
                // The current level may have fewer effects than the next; a missing entry is
                // passed as null, and the property case then treats its value as 0.
                var currLevelEffect = i < currLevelConf.GuildLogicEffectList.Count ? currLevelConf.GuildLogicEffectList[i] : null;
                var nextLevelEffect = nextLevelConf.GuildLogicEffectList[i];
                // Guards against more effects than pooled rows, since the pool never grows.
                if (i < m_upgradeEffetItemList.Count)
                {
                    UpdateUpgradeEffectItem(m_upgradeEffetItemList[i], currLevelEffect, nextLevelEffect);
                }
            }
        }

        /// <summary>
        /// Wraps a single state change of the tip panel in a parallel UIProcess for the caller to
        /// run; isShow picks PanelOpen or PanelClose.
        /// </summary>
        public UIProcess GetTipWindowUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
               new UIPlayingEffectInfo(m_tipWindowStateCtrl, isShow ? StatePanelOpen : StatePanelClose, isImmediateComplete, allowToRefreshSameState));
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base bind step runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // create UpgradeCostItemGroup
            var commonItemPrefab = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            var commonItemGo = GameObject.Instantiate(commonItemPrefab);
            PrefabControllerCreater.CreateAllControllers(commonItemGo);
            // Passing false to SetParent keeps the instance's local position, rotation and scale
            // instead of its world placement.
            commonItemGo.transform.SetParent(UpgradeCostItemDummy, false);
            m_upgradeCostItemCtrl = commonItemGo.GetComponent<CommonItemIconUIController>();
            m_upgradeCostItemCtrl.Init(true);
            // Clicks on the cost icon go to OnCostItemClick, which forwards the stored item id.
            m_upgradeCostItemCtrl.RegisterItemClickEvent(OnCostItemClick);
            // create upgrade effect items under UpgradeEffectRoot
            var upgradeEffectPrefab = GetAssetInContainer<GameObject>("UpgradeEffectItem");
            for (int i = 0; i < MaxUpgradeItemCount; i++)
            {
                var go = GameObject.Instantiate(upgradeEffectPrefab);
                go.transform.SetParent(UpgradeEffectRoot, false);
                PrefabControllerCreater.CreateAllControllers(go);
                // Rows start hidden and are only shown by PrepareUpgradeGainItems during an
                // update.
                go.SetActive(false);
                m_upgradeEffetItemList.Add(go.GetComponent<GuildBuildingUpgradeEffectItemUIController>());
            }
            // reset state
            m_tipWindowStateCtrl.SetToUIStateExtra(StatePanelClose, true, false);

        }

        /// <summary>
        /// Row i is active only when i &lt; count; a count of 0 hides every row, and a count above
        /// the pool size shows all three.
        /// </summary>
        void PrepareUpgradeGainItems(int count)
        {
            for (int i = 0; i < m_upgradeEffetItemList.Count; i++)
            {
                UnityUtil.SetGameObjectActive(m_upgradeEffetItemList[i].gameObject, i < count);
            }
        }

        /// <summary>
        /// Fills one row from an effect pair, switching on the next level's effect type.
        /// </summary>
        void UpdateUpgradeEffectItem(GuildBuildingUpgradeEffectItemUIController itemCtrl, GuildBuildingLevelDetailInfoGuildLogicEffectList currLevelEffect, GuildBuildingLevelDetailInfoGuildLogicEffectList nextLevelEffect)
        {
            switch (nextLevelEffect.type)
            {
                case GuildLogicEffectType.GuildLogicEffectType_GuildProperties:
                    {
                        // For guild property effects, P1 is the property id used for the name
                        // lookup and the value formatting, and P2 is the value.
                        var guildPropertyConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildPropertiesInfo(nextLevelEffect.P1);
                        string name = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(guildPropertyConf.NameStrKey);
                        // A null current effect, meaning a property new at the next level,
                        // compares 0 against the next value.
                        float currLevelValue = null == currLevelEffect ? 0 : currLevelEffect.P2;
                        string currPropertyValueStr = CommonPropertyUtil.GetGuildPropertyValueFormatStrById(nextLevelEffect.P1, currLevelValue);
                        float nextLevelValue = nextLevelEffect.P2;
                        string nextPropertyValueStr = CommonPropertyUtil.GetGuildPropertyValueFormatStrById(nextLevelEffect.P1, nextLevelValue);
                        // The row gets the property name plus the formatted current and next
                        // values, both formatted by the same property id.
                        itemCtrl.UpdateUpgradeEffectItemCompare(name, currPropertyValueStr, nextPropertyValueStr);
                    }
                    break;
                case GuildLogicEffectType.GuildLogicEffectType_GuildFlag:
                    {

                    }
                    break;
                case GuildLogicEffectType.GuildLogicEffectType_SolarSystemShipBuf:
                    {

                    }
                    break;
                case GuildLogicEffectType.GuildLogicEffectType_SolarSystemMiningShipBuf:
                    {

                    }
                    break;
                case GuildLogicEffectType.GuildLogicEffectType_SolarSystemFlagShipBuf:
                    {

                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Raises the event with the id stored by the last update; with no subscribers the click
        /// does nothing.
        /// </summary>
        void OnCostItemClick(UIControllerBase ctrl)
        {
            if (null != EventOnCostItemClick)
            {
                EventOnCostItemClick(m_costItemId);
            }
        }

    }
}
