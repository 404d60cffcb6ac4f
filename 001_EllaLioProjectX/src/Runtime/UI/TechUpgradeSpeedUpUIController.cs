/*
 * Drives a Unity panel for a tech upgrade that is in progress. It shows a countdown, a progress
 * bar, the real-money cost of finishing at once, a row of speed-up item slots and a toggleable
 * list of per-level properties. OnBindFiledsCompleted wires the buttons after AutoBind has filled
 * the fields. A caller then passes a tech id to UpdateSpeedUpPanelInfo, which caches the upgrade
 * info and fills the static texts and item slots, and Update refreshes timer, bar and cost every
 * frame from server time. Clicks only raise events for listeners; the panel itself changes no
 * player data.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeSpeedUpUIController : UIControllerBase
    {
        /// <summary>
        /// Set by UpdateSpeedUpPanelInfo; while null, Update does nothing and the instant-upgrade
        /// click is not forwarded.
        /// </summary>
        protected TechUpgradeInfo m_upgradeInfo;
        /// <summary>
        /// Built lazily by SpeedUpItemCtrlList; entry i belongs to child i of SpeedUpItemGroup.
        /// </summary>
        private List<CommonItemIconUIController> m_speedupItemCtrlList;
        /// <summary>
        /// Filled only in the same loop as the icon controllers, so indexes line up;
        /// SpeedUpItemCtrlList must be read before indexing this list.
        /// </summary>
        private readonly List<Text> m_speedupValueTextList = new List<Text>();
        /// <summary>
        /// Pool of level rows; it grows on demand and never shrinks, and rows beyond a tech's level
        /// count are hidden instead of destroyed.
        /// </summary>
        private List<GameObject> m_levelPropInfoList = new List<GameObject>();

        #region Bind Fields
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;
        [AutoBind("./Panel/TechItem/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image IconImage;
        [AutoBind("./Panel/TechItem/LevelChange/OldLevel/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrLevelText;
        [AutoBind("./Panel/TechItem/LevelChange/NewLevel/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NextLevelText;
        [AutoBind("./Panel/ProcessBar/ProcessBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image UpgradeProcessbar;
        [AutoBind("./Panel/UpgradeImmediatelyButton/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MoneyNumberText;
        [AutoBind("./Panel/UpgradeImmediatelyButton/GrayImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_grayImageButton;
        [AutoBind("./Panel/TechItem/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TechNameText;
        [AutoBind("./Panel/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RestTimeText;
        [AutoBind("./Panel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./Panel/UpgradeImmediatelyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UpgradeImmediatelyButton;
        [AutoBind("./Panel/UpgradeImmediatelyButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UpgradeImmediatelyButtonCtrl;
        [AutoBind("./Panel/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SpeedUpItemGroup;
        [AutoBind("./UpgradeInfo/ItemGroup/Item1", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PropItem;
        [AutoBind("./UpgradeInfo/BgButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UpgradeInfoBGButton;
        [AutoBind("./UpgradeInfo/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PropInfoListRoot;
        [AutoBind("./UpgradeInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PropRoot;
        [AutoBind("./UpgradeInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PropPanelShowCtrl;
        [AutoBind("./Panel/TechItem/DetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DetailButton;
        #endregion

        #region Event Definition
        public event Action EventOnUpgradInfoBGButtonClick;
        public event Action EventOnCloseButtonClick;
        public event Action EventOnUpgradeImmediateButtonClick;
        public event Action EventOnDetailButtonClick;
        public event Action<int> EventOnSpeedUpItemClick;
        #endregion

        #region Method

        /// <summary>
        /// Runs once the bound fields are set; each listener is registered under the name of its
        /// bound field.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            SetButtonClickListener("CloseButton", OnCloseButtonClick);
            SetButtonClickListener("UpgradeImmediatelyButton", OnUpgradeImmediateButtonClick);
            SetButtonClickListener("UpgradeInfoBGButton", OnUpgradInfoBGButtonClick);
            SetButtonClickListener("DetailButton", OnDetailButtonClick);
            SetButtonClickListener("m_grayImageButton", OnGrayImageButtonClick);
            // The scene's own template row becomes row 0 (level 1), so only the extra levels need
            // clones.
            m_levelPropInfoList.Add(PropItem);
        }

        /// <summary>
        /// Skips the work while nothing is loaded or the panel is hidden in the hierarchy.
        /// </summary>
        public void Update()
        {
            if (m_upgradeInfo == null || !gameObject.activeInHierarchy)
            {
                return;
            }

            //倒计时
            TimeSpan restTime = TimeSpan.Zero;

            // Remaining time is clamped to zero, so an overdue timer shows zero rather than a
            // negative span.
            if (m_upgradeInfo.m_endTime > PlayerCtx.GetCurrServerTime())
            {
                restTime = m_upgradeInfo.m_endTime.Subtract(PlayerCtx.GetCurrServerTime());
            }

            RestTimeText.text = StringFormatUtil.ConvertTimpSpanToString(restTime);
            //倒计时进度条                
            double process = 1;
            // Unlike restTime, tSpan is not clamped; a negative value pushes process above 1,
            // which the clamp below removes. Example: startTime to originalEndTime is 100 s and 25
            // s remain, so fill is 1 - 25/100 = 0.75. The denominator uses m_originalEndTime, so
            // moving m_endTime alone shifts the bar.
            TimeSpan tSpan = m_upgradeInfo.m_endTime.Subtract(PlayerCtx.GetCurrServerTime());
            double hSecondCount = tSpan.TotalSeconds;
            TimeSpan originalTimeSpan = m_upgradeInfo.m_originalEndTime.Subtract(m_upgradeInfo.m_startTime);
            process = process - hSecondCount / originalTimeSpan.TotalSeconds;
            process = process > 1 ? 1 : process;
            process = process < 0 ? 0 : process;
            UpgradeProcessbar.fillAmount = (float)process;
            int gearCost = 0;
            int realMoneyCost = 0;
            // Cost and affordability are rechecked every frame, so the button follows the player's
            // real money without another refresh call.
            PlayerCtx.GetLBTech().CheckTechUpgradeSpeedUpByRealMoney(m_upgradeInfo.m_id, out realMoneyCost, out gearCost);
            MoneyNumberText.text = realMoneyCost.ToString();
            bool isEnoughRealMoney = PlayerCtx.GetLBCharacter().GetRealMoney() >= (ulong)realMoneyCost;
            // Visual state and interactable are set from the same flag so the look matches whether
            // the button responds.
            UpgradeImmediatelyButtonCtrl.SetToUIStateExtra(isEnoughRealMoney ? "Normal" : "Gray");
            UpgradeImmediatelyButton.interactable = isEnoughRealMoney;
        }

        /// <summary>
        /// m_upgradeInfo is assigned before the config check, so an id without config still leaves
        /// Update running on that upgrade info.
        /// </summary>
        public void UpdateSpeedUpPanelInfo(int techId, Dictionary<string, UnityEngine.Object> resDict)
        {
            //这个techid是tech表里的id
            m_upgradeInfo = PlayerCtx.GetLBTech().GetUpgradeInfo(techId);
            ConfigDataTechInfo techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
            if (techInfo == null)
            {
                Debug.LogError("UpdateSpeedUpPanelInfo -- Tech Id Error!");
                return;
            }

            TechNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(techInfo.NameStrKey);
            // Defaults to 0 when the player has no instance of the tech, giving a "0 → 1" display.
            int currLevel = 0;
            LBTech techInstance = PlayerCtx.GetLBTech().GetTechById(techId);
            if (techInstance != null)
            {
                currLevel = techInstance.GetLevel();
            }
            CurrLevelText.text = currLevel.ToString();
            NextLevelText.text = (currLevel + 1).ToString();
            // The first call here builds every slot through SpeedUpItemCtrlList, so
            // SpeedUpItemGroup needs at least three children or index 2 fails.
            SetSpeedUpItemInfo(2, resDict);
            SetSpeedUpItemInfo(1, resDict);
            SetSpeedUpItemInfo(0, resDict);

        }

        /// <summary>
        /// Hiding only changes the UI state; the rows keep their old content until the next show.
        /// </summary>
        public void ShowOrHideTechDetailLevelPropInfo(bool isShow, ConfigDataTechInfo techInfo = null)
        {
            PropPanelShowCtrl.SetToUIStateExtra(isShow ? "Show" : "Close");
            if (isShow)
            {
                UpdateTechDetailLevelPropInfo(techInfo);
            }
        }

        /// <summary>
        /// A null techInfo leaves the rows as they were.
        /// </summary>
        public void UpdateTechDetailLevelPropInfo(ConfigDataTechInfo techInfo)
        {
            if (techInfo == null)
            {
                return;
            }

            // Example: 5 level ids and a pool of 1 gives addNum 4, so four clones of PropItem are
            // made; SetParent with false keeps each clone's local layout under PropInfoListRoot.
            if (techInfo.LevelInfoIdList.Count > m_levelPropInfoList.Count)
            {
                int addNum = techInfo.LevelInfoIdList.Count - m_levelPropInfoList.Count;
                for (int i = 0; i < addNum; i++)
                {
                    GameObject tmpPropInfoPrefab = GameObject.Instantiate(this.PropItem);
                    tmpPropInfoPrefab.transform.SetParent(PropInfoListRoot.transform, false);
                    m_levelPropInfoList.Add(tmpPropInfoPrefab);
                }
            }
            int currLevel = 0;
            LBTech techInstance = PlayerCtx.GetLBTech().GetTechById(techInfo.ID);
            if (techInstance != null)
            {
                currLevel = techInstance.GetLevel();
            }
            // Walks the whole pool, not the level list, so rows left over from a tech with more
            // levels get hidden.
            for (int i = 0; i < m_levelPropInfoList.Count; i++)
            {
                if (i < techInfo.LevelInfoIdList.Count)
                {
                    ConfigDataTechLevelInfo techLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techInfo.LevelInfoIdList[i]);
                    GameObject levelItemObj = m_levelPropInfoList[i];

                    // Row i stands for level i+1, so only the row of the current level is toggled
                    // on; currLevel 3 turns on row 2, and currLevel 0 turns on none.
                    if (currLevel - 1 == i)
                    {
                        ToggleEx levelToggle = levelItemObj.GetComponent<ToggleEx>();
                        levelToggle.isOn = true;
                    }
                    else
                    {
                        ToggleEx levelToggle = levelItemObj.GetComponent<ToggleEx>();
                        levelToggle.isOn = false;
                    }

                    // Each row is expected to carry a ToggleEx and children named NameText and
                    // ValueText.
                    Text levelValueText = levelItemObj.transform.Find("NameText").GetComponent<Text>();
                    levelValueText.text = "Lv." + (i + 1) + " " + GetTechBuffDescStr(techLevelInfo);
                    Text propDescText = levelItemObj.transform.Find("ValueText").GetComponent<Text>();
                    propDescText.text = GetPropValueStr(techLevelInfo);
                    m_levelPropInfoList[i].gameObject.SetActive(true);
                }
                else
                {
                    m_levelPropInfoList[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Prefers the level's own property list, then the captain buff's properties, and shows
        /// only the first property of either; with neither it returns "0%".
        /// </summary>
        private string GetPropValueStr(ConfigDataTechLevelInfo techLevelInfo)
        {
            if (techLevelInfo != null)
            {
                if (techLevelInfo.PropertiesList != null && techLevelInfo.PropertiesList.Count > 0)
                {
                    return CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(techLevelInfo.PropertiesList[0].Id, techLevelInfo.PropertiesList[0].Value);
                }
                else if (techLevelInfo.BufId4Captain != 0)
                {
                    ConfigDataBufInfo bufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(techLevelInfo.BufId4Captain);

                    return CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(bufInfo.PropertiesList[0].Id, bufInfo.PropertiesList[0].Value);
                }
            }

            return "0%";
        }

        /// <summary>
        /// Checks in the opposite order from GetPropValueStr: captain buff first, then the property
        /// name. A level with both shows the buff description beside the property value. With
        /// neither it returns an empty string.
        /// </summary>
        private string GetTechBuffDescStr(ConfigDataTechLevelInfo techLevelInfo)
        {
            if (techLevelInfo != null)
            {
                if (techLevelInfo.BufId4Captain != 0)
                {
                    ConfigDataBufInfo bufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(techLevelInfo.BufId4Captain);
                    return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(bufInfo.PropertiesDescStrKey);
                }
                else if (techLevelInfo.PropertiesList != null && techLevelInfo.PropertiesList.Count > 0)
                {
                    return CommonPropertyUtil.GetPropertyNameById(techLevelInfo.PropertiesList[0].Id);
                }
            }
            return string.Empty;
        }
        #endregion

        #region helper
        /// <summary>
        /// Builds one icon per child of SpeedUpItemGroup: it instantiates the "SpeedUpItemPrefab"
        /// asset under the child's ItemDummy, and creates its controllers before fetching
        /// CommonItemIconUIController. It sets the slot index to the child index and hooks the
        /// click handler.
        /// </summary>
        private List<CommonItemIconUIController> SpeedUpItemCtrlList
        {
            get
            {
                if (m_speedupItemCtrlList == null)
                {
                    m_speedupItemCtrlList = new List<CommonItemIconUIController>();
                    GameObject itemIconPrefab = GetAssetInContainer<GameObject>("SpeedUpItemPrefab");
                    for (int i = 0; i < SpeedUpItemGroup.transform.childCount; i++)
                    {
                        Transform itemTransform = SpeedUpItemGroup.transform.GetChild(i);
                        Transform itemDummy = itemTransform.Find("ItemDummy");
                        GameObject newItemObject = UnityEngine.GameObject.Instantiate(itemIconPrefab);
                        newItemObject.transform.SetParent(itemDummy, false);
                        PrefabControllerCreater.CreateAllControllers(newItemObject);
                        CommonItemIconUIController ctrl = newItemObject.GetComponent<CommonItemIconUIController>();
                        ctrl.Init(true);
                        ctrl.SetItemIndex(i);
                        ctrl.RegisterItemClickEvent(OnSpeedUpItemClick);
                        m_speedupItemCtrlList.Add(ctrl);

                        GameObject speedUpValueTextObj = itemTransform.Find("SpeedUpValueText").gameObject;
                        Text speedUpValueText = speedUpValueTextObj.GetComponent<Text>();
                        m_speedupValueTextList.Add(speedUpValueText);
                    }
                }

                return m_speedupItemCtrlList;
            }
        }

        /// <summary>
        /// Uses an as-cast, so it is null when the game's player context is of another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// idx is both the slot index and the key passed to TechUpgradeManageUITask for the item
        /// id; the shown count comes from the normal item store.
        /// </summary>
        private void SetSpeedUpItemInfo(int idx, Dictionary<string, UnityEngine.Object> resDict)
        {
            int itemId = TechUpgradeManageUITask.GetSpeedUpItemIdWithIndex(idx);
            int itemCount = PlayerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemId);
            ConfigDataNormalItemInfo itemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Normal, itemInfo, false, false, SpeedUpItemCtrlList[idx], resDict, itemCount, false);
            // Set again after the icon refresh so the click event keeps reporting idx for this
            // slot.
            SpeedUpItemCtrlList[idx].SetItemIndex(idx);
            //设置描述
            m_speedupValueTextList[idx].text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgradeItemSpeedUpTimeDesc), StringFormatUtil.ConvertTimeFloatWithUnitToString(itemInfo.Param));

        }

        /// <summary>
        /// Reports the clicked icon's slot index, not an item id; listeners get the index set by
        /// SetItemIndex.
        /// </summary>
        private void OnSpeedUpItemClick(UIControllerBase ctrl)
        {
            CommonItemIconUIController iconCtrl = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (EventOnSpeedUpItemClick != null)
            {
                EventOnSpeedUpItemClick(iconCtrl.GetItemIndex());
            }
        }
        #endregion

        #region Callback

        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick();
            }
        }
        /// <summary>
        /// Also requires loaded upgrade info, so a click before UpdateSpeedUpPanelInfo is ignored.
        /// </summary>
        void OnUpgradeImmediateButtonClick(UIControllerBase ctrl)
        {
            if (EventOnUpgradeImmediateButtonClick != null && m_upgradeInfo != null)
            {
                EventOnUpgradeImmediateButtonClick();
            }
        }

        void OnUpgradInfoBGButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnUpgradInfoBGButtonClick != null)
            {
                EventOnUpgradInfoBGButtonClick();
            }
        }

        void OnDetailButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnDetailButtonClick != null)
            {
                EventOnDetailButtonClick();
            }
        }

        /// <summary>
        /// Unlike the other buttons, this raises no event; it shows a tip window with a
        /// string-table message directly.
        /// </summary>
        void OnGrayImageButtonClick(UIControllerBase ctrl)
        {
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InsufficientSheetMetal));
        }
        #endregion
    }
}
