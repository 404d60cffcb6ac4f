/*
 * Fills the guild building deployment panel for a building's next level. It shows the name, the
 * large image, the type description, the deploy time, the requirement text tinted by whether it is
 * met, and the cost item with the guild's stock against a need of one. OnBindFiledsCompleted must
 * run first: it creates the cost item icon under its dummy and hooks its click. The owning task
 * then calls UpdateGuildBuildingDeployInfo with an already loaded resource dictionary. A click on
 * the icon raises EventOnCostItemClick with the item id stored by the last update, and
 * GetTipWindowUIProcess opens or closes the detail panel, which starts closed.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using System;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingDeployUIController : UIControllerBase
    {
        /// <summary>
        /// State names played on the detail panel's state controller by GetTipWindowUIProcess and
        /// by the initial close in OnBindFiledsCompleted.
        /// </summary>
        private const string StatePanelOpen = "PanelOpen";
        private const string StatePanelClose = "PanelClose";
        /// <summary>
        /// 建筑图片
        /// </summary>
        [AutoBind("./ContentGroup/BuildingIconImage")]
        public Image BuildingIconImage;
        [AutoBind("./BlackBGImage")]
        public ButtonEx BackGroupButton;
        /// <summary>
        /// 安置按钮
        /// </summary>
        [AutoBind("./ContentGroup/Buttons/DeployButton")]
        public ButtonEx DeployButton;
        /// <summary>
        /// 所属部件品项
        /// </summary>
        [AutoBind("./ContentGroup/GuildBuildingDeployGroup/DeployCostGroup/DeployCostTitleText/DeployCostNumberText/CommonItemDummy")]
        public RectTransform DeployCostItemDummy;
        /// <summary>
        /// 安置消耗品项数量
        /// </summary>
        [AutoBind("./ContentGroup/GuildBuildingDeployGroup/DeployCostGroup/DeployCostTitleText/DeployCostNumberText")]
        public Text DeployCostNumberText;
        /// <summary>
        /// 安置时间
        /// </summary>
        [AutoBind("./ContentGroup/GuildBuildingDeployGroup/DeployTimeGroup/DeployTimeTitleText/DeployTimeText")]
        public Text DeployTimeText;
        /// <summary>
        /// 安置条件
        /// </summary>
        [AutoBind("./ContentGroup/GuildBuildingDeployGroup/DeployConditionGroup/DeployConditionTitleText/DeployConditionText")]
        public Text DeployConditionText;
        /// <summary>
        /// 主要属性
        /// </summary>
        [AutoBind("./ContentGroup/GuildBuildingDeployGroup/BuildingDescText")]
        public Text BuildingDescText;
        /// <summary>
        /// 建筑名称
        /// </summary>
        [AutoBind("./ContentGroup/GuildBuildingDeployGroup/BuildingNameText")]
        public Text BuildingNameText;
        /// <summary>
        /// 安置条件
        /// </summary>
        [AutoBind("./ContentGroup/GuildBuildingDeployGroup/DeployConditionGroup/DeployConditionTitleText/DeployConditionText")]
        public CommonUIStateController m_conditionStateCtrl;
        [AutoBind("./BGImages/TitleText/TipsButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tipButton;
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        [AutoBind("./DetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_tipWindowStateCtrl;
        [AutoBind("./DetailInfoPanel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tipWindowCloseButton;
        /// <summary>
        /// Icon controller for the deploy cost item, created in OnBindFiledsCompleted and null
        /// before it.
        /// </summary>
        private CommonItemIconUIController m_delpoyCostItemCtrl;

        public event Action<int> EventOnCostItemClick;

        /// <summary>
        /// Cost item id from the last UpdateGuildBuildingDeployInfo call; it stays 0 before the
        /// first update, so a click then reports 0.
        /// </summary>
        private int m_costItemId;

        /// <summary>
        /// Reads configuration and the image for level m_level + 1, the level being deployed; for
        /// example, a building at level 2 shows the deploy time, cost item and image of level 3.
        /// resDict must already hold the big display image for that level.
        /// </summary>
        public void UpdateGuildBuildingDeployInfo(GuildBuildingInfo buildingInfo, int solarSystemId, Dictionary<string, UnityEngine.Object> resDict)
        {
            BuildingNameText.text = GuildUIHelper.GetGuildBuildingNameWithLevel(buildingInfo);
            BuildingIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, GuildUIHelper.GetGuildBuildingBigDisplayResPath(buildingInfo.m_buildingType, buildingInfo.m_level + 1));
            BuildingDescText.text = GuildUIHelper.GetGuildBuildingTypeDesc(buildingInfo.m_buildingType);
            //建造时间
            var buildingLevelDetailInfo = CommonLogicUtil.GetGuildBuildingLevelDetailConf(buildingInfo.m_buildingType, buildingInfo.m_level + 1);
            // The requirement is checked against the given solar system, and requirementText is
            // filled whether or not the requirement is met.
            var isConditionMatch = GuildUIHelper.CheckGuildBuildUpdateRequirement(solarSystemId, buildingInfo,
                out var requirementText);

            
            DeployConditionText.text = requirementText;
            // "Normal" when the requirement is met, "Red" otherwise.
            m_conditionStateCtrl.SetToUIStateExtra(isConditionMatch ? "Normal" : "Red");
            DeployTimeText.text = StringFormatUtil.ConvertTimeSecondToFormatTimeWithUnit(buildingLevelDetailInfo.DeployTime);


            // Stored so that clicks on the cost icon report this id.
            m_costItemId = buildingLevelDetailInfo.DeployItemId;
            //安置消耗
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, buildingLevelDetailInfo.DeployItemId), m_delpoyCostItemCtrl, resDict);

            // Without a guild object in the player context, the count text keeps whatever it
            // showed before.
            var lbGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
            if (lbGuild != null)
            {
                var guild = lbGuild.GetSelfGuild();
                var lBStoreItem = guild.GetItemInfoByItemId(StoreItemType.StoreItemType_Normal, buildingLevelDetailInfo.DeployItemId);
                // The count is shown against a need of one; 3 in store shows "3/1", while a
                // missing item or a count of 0 shows a red 0.
                if (lBStoreItem != null && lBStoreItem.GetItemCount() > 0)
                {
                    DeployCostNumberText.text = string.Format("{0}/1", lBStoreItem.GetItemCount());
                }
                else
                {
                    DeployCostNumberText.text = "<color=#ff0000>0</color>/1";
                }
            }
        }

        /// <summary>
        /// Only builds the process that plays PanelOpen or PanelClose on the detail panel; the
        /// caller must play it.
        /// </summary>
        public UIProcess GetTipWindowUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_tipWindowStateCtrl, isShow ? StatePanelOpen : StatePanelClose,
                    isImmediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// AutoInitLocalizedString is set before the base call, so it is already set while the base
        /// work runs.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            GameObject itemPrefab = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            GameObject itemUI = GameObject.Instantiate(itemPrefab);
            // Controllers are created on the new instance before the CommonItemIconUIController
            // lookup below.
            PrefabControllerCreater.CreateAllControllers(itemUI);
            // Passing false keeps the prefab's local layout instead of its world position under
            // the dummy.
            itemUI.transform.SetParent(DeployCostItemDummy, false);
            m_delpoyCostItemCtrl = itemUI.GetComponent<CommonItemIconUIController>();
            m_delpoyCostItemCtrl.Init(true);
            m_delpoyCostItemCtrl.RegisterItemClickEvent(OnCostItemClick);
            // The detail panel starts in its closed state until the tip button opens it.
            m_tipWindowStateCtrl.SetToUIStateExtra(StatePanelClose, true);
        }

        private void OnCostItemClick(UIControllerBase ctrl)
        {
            EventOnCostItemClick?.Invoke(m_costItemId);
        }
    }
}
