/*
 * Fills a loss-report panel for one of three targets: a guild building, a flagship or a solar
 * system. Each UpdateLostItemListInfo overload switches the content state, sets the target name,
 * icon and time, then hands the lost cost list to UpdateLostItemUI. That method reuses the
 * children under ItemGroup as a pool of GuildLostItemUIController slots, adds clones of ItemPrefab
 * when there are too few, and relays slot clicks through EventOnItemClick. The background and
 * close buttons both raise EventOnCloseButtonClick.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildLostReportUIController : UIControllerBase
    {
        private List<CostInfo> m_costInfoWithoutCurrency = new List<CostInfo>();
        public CommonItemIconUIController m_commonItemCtrl;
        [AutoBind("./ContentGroup/TextContentGroup/ItemGroup/LossItemGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemGroup;
        /// <summary>
        /// The template sits under the same Content object that ItemGroup points to, so childCount
        /// counts it and it serves as the first slot.
        /// </summary>
        [AutoBind("./ContentGroup/TextContentGroup/ItemGroup/LossItemGroup/Viewport/Content/ResourceItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemPrefab;
        [AutoBind("./BlackBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;
        [AutoBind("./TargetIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image LossTargetIconImage;
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelStateCtrl;
        [AutoBind("./ContentGroup/TextContentGroup/LossTarget/TargetNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LossTargetNameText;
        [AutoBind("./ContentGroup/TextContentGroup/LossTime/LossTimeTitleText/LossTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        [AutoBind("./ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ContentStateCtrl;
        private const string StateSolarSystem = "SolarSystem";
        private const string StateBuilding = "Building";
        private const string StateFlagShip = "FlagShip";

        public event Action<UIControllerBase> EventOnItemClick;

        public event Action EventOnCloseButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            // The background and close buttons go to separate handlers that do the same thing, so
            // clicking the dark background closes the panel just like the close button.
            base.SetButtonClickListener("BGButton", new Action<UIControllerBase>(this.OnBGButtonClick));
            base.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
            if (this.ItemPrefab != null)
            {
                // Controllers are created on the template before any clone is made, so each
                // Instantiate copy carries them and GetComponent can find a
                // GuildLostItemUIController on it.
                PrefabControllerCreater.CreateAllControllers(this.ItemPrefab);
            }
            base.OnBindFiledsCompleted();
        }

        private void OnBGButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnCloseButtonClick != null)
            {
                this.EventOnCloseButtonClick();
            }
        }

        private void OnCloseButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnCloseButtonClick != null)
            {
                this.EventOnCloseButtonClick();
            }
        }

        private void OnItemClick(UIControllerBase uCtrl)
        {
            if (this.EventOnItemClick != null)
            {
                // uCtrl is the GuildLostItemUIController slot that was clicked, because that slot
                // passes itself rather than its inner icon.
                this.EventOnItemClick(uCtrl);
            }
        }

        private void UpdateLossTime(DateTime lostTime)
        {
            // Dot-separated year, month and day, then the time on a 24-hour clock.
            this.TimeText.text = lostTime.ToString("yyyy.MM.dd HH:mm:ss");
        }

        public void UpdateLostItemListInfo(BuildingLostReport reportInfo, int buildingLevel, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.ContentStateCtrl.SetToUIStateExtra("Building", false, true, null);
            this.LossTargetNameText.text = GuildUIHelper.GetGuildBuildingName(reportInfo.m_buildType);
            // The big building art is chosen by both building type and level, so the same type can
            // show different icons at different levels.
            this.LossTargetIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, GuildUIHelper.GetGuildBuildingBigDisplayResPath(reportInfo.m_buildType, buildingLevel), true);
            this.UpdateLossTime(reportInfo.m_generateTime);
            this.UpdateLostItemUI(reportInfo.m_lostItemList, resDict);
        }

        public void UpdateLostItemListInfo(GuildLostReportUITask.FlagShipLostReport reportInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.ContentStateCtrl.SetToUIStateExtra("FlagShip", false, true, null);
            this.LossTargetNameText.text = reportInfo.m_shipName;
            this.LossTargetIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, reportInfo.m_iconPath, true);
            this.UpdateLossTime(reportInfo.m_generateTime);
            this.UpdateLostItemUI(reportInfo.m_lostItemList, resDict);
        }

        public void UpdateLostItemListInfo(SovereignLostReport reportInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.ContentStateCtrl.SetToUIStateExtra("SolarSystem", false, true, null);
            this.LossTargetNameText.text = CommonLogicUtil.GetSolarSystemName(reportInfo.m_solarSystemId);
            // Sovereign reports carry no icon path of their own, so the level-1 shield
            // destabiliser building art is used for every one of them.
            this.LossTargetIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, GuildUIHelper.GetGuildBuildingBigDisplayResPath(GuildBuildingType.GuildBuildingType_BuildingShieldDestabiliser, 1), true);
            this.UpdateLossTime(reportInfo.m_generateTime);
            this.UpdateLostItemUI(reportInfo.m_lostItemList, resDict);
        }

        private void UpdateLostItemUI(List<CostInfo> costInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Grows the pool to fit the list. With 1 child (the template) and 3 costs, 2 clones
            // are added for 3 slots. With 5 children and 2 costs, none are added and slots 2 to 4
            // are hidden below. Children are never destroyed, so the pool stays at its largest
            // size.
            int childCount = this.ItemGroup.transform.childCount;
            if (childCount < costInfoList.Count)
            {
                int addCount = costInfoList.Count - childCount;
                for (int i = 0; i < addCount; i++)
                {
                    GameObject itemObj = UnityEngine.Object.Instantiate<GameObject>(this.ItemPrefab);
                    itemObj.transform.SetParent(this.ItemGroup.transform, false);
                }
            }
            // Reads childCount again so any clones just added are also filled or hidden.
            for (int j = 0; j < this.ItemGroup.transform.childCount; j++)
            {
                Transform child = this.ItemGroup.transform.GetChild(j);
                if (j < costInfoList.Count)
                {
                    GuildLostItemUIController lostItemCtrl = child.GetComponent<GuildLostItemUIController>();
                    if (lostItemCtrl != null)
                    {
                        CostInfo costInfo = costInfoList[j];
                        // A non-item cost keeps its slot hidden instead of moving later items up,
                        // so the panel shows no entry for it.
                        if (costInfo.CostType == CostType.CostType_Item)
                        {
                            lostItemCtrl.UpdateItemInfo(costInfoList[j], resDict);
                            // Registering on every refresh does not stack handlers, because
                            // RegItemClickEvent replaces the slot's handler instead of adding
                            // another.
                            lostItemCtrl.RegItemClickEvent(new Action<UIControllerBase>(this.OnItemClick));
                            UnityUtil.SetGameObjectActive(child.gameObject, true);
                        }
                        else
                        {
                            UnityUtil.SetGameObjectActive(child.gameObject, false);
                        }
                    }
                }
                else
                {
                    // Slots past the end of the list are hidden, not removed, so a later, longer
                    // report can reuse them.
                    UnityUtil.SetGameObjectActive(child.gameObject, false);
                }
            }
        }
    }
}
