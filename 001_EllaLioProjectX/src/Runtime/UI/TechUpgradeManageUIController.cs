/*
 * Drives a tech-upgrade screen made of three parts: a scrolling list of category toggles with
 * clickable tech-type items under each, an overview panel with one module tile per category plus
 * an overall progress bar, and a tech-tree panel. Scene nodes are bound into the public fields,
 * then OnBindFiledsCompleted builds the sub-controllers. InitTechUpgradeManageUI must follow,
 * since it fills the toggle lists and the overview names. Afterwards the caller pushes state
 * through UpdateTechCategoryAndTypeToggle, SetTechOverViewPanelData and UpdateTechTreeInfo. User
 * clicks come back out through the three public events.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeManageUIController : UIControllerBase
    {
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./OverviewPanel/TotalValueProcessBarBG",AutoBindAttribute.InitState.NotInit,false)]
        public Image TotalProcessbar;
        [AutoBind("./OverviewPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject OverviewPanel;
        [AutoBind("./OverviewPanel/TotalValueGroup/NumberText",AutoBindAttribute.InitState.NotInit, false)]
        public Text OverviewValueText;
        [AutoBind("./OverviewPanel/ModuleGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject OverviewModuleGroup;

        /// <summary>
        /// Each module tile is bound twice, once here as a state controller that plays its "Show"
        /// effect and once below as a ButtonEx that takes clicks.
        /// </summary>
        [AutoBind("./OverviewPanel/ModuleGroup/Ship",AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipModelStateCtrl;
        [AutoBind("./OverviewPanel/ModuleGroup/Weapon", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController WeaponModelStateCtrl;
        [AutoBind("./OverviewPanel/ModuleGroup/ShipProject",AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ProjectModelStateCtrl;
        [AutoBind("./OverviewPanel/ModuleGroup/ElectronicEngineering",AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ElectricModelStateCtrl;
        [AutoBind("./OverviewPanel/ModuleGroup/Manufacture",AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ProduceModelStateCtrl;
        [AutoBind("./OverviewPanel/ModuleGroup/Management",AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CommandModelStateCtrl;

        /// <summary>
        /// The string names passed to SetButtonClickListener in OnBindFiledsCompleted match these
        /// ButtonEx field names.
        /// </summary>
        [AutoBind("./OverviewPanel/ModuleGroup/Weapon", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx WeaponModelButton;
        [AutoBind("./OverviewPanel/ModuleGroup/Ship", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipModelButton;
        [AutoBind("./OverviewPanel/ModuleGroup/ShipProject", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ProjectModelButton;
        [AutoBind("./OverviewPanel/ModuleGroup/ElectronicEngineering", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ElectricModelButton;
        [AutoBind("./OverviewPanel/ModuleGroup/Manufacture", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ProduceModelButton;
        [AutoBind("./OverviewPanel/ModuleGroup/Management", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CommandModelButton;

        [AutoBind("./TogglesPanel/ToggleScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TechCategoryGroup;
        /// <summary>
        /// The template toggle sits inside Content, so it is also the first child picked up by the
        /// category scan in OnBindFiledsCompleted. It serves as the first real category toggle as
        /// well as the clone source.
        /// </summary>
        [AutoBind("./TogglesPanel/ToggleScrollView/Viewport/Content/TechCategoryTogglePrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TechCategoryTogglePrefab;
        /// <summary>
        /// Template for one tech-type item. It lives under the template category toggle and is kept
        /// hidden except while clones are being made.
        /// </summary>
        [AutoBind("./TogglesPanel/ToggleScrollView/Viewport/Content/TechCategoryTogglePrefab/TechTypeItemRoot/TechItemToggle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TechTypeItemPrefab;

        [AutoBind("./TechTreePanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TechTreePanel;
        [AutoBind("./TechTreePanel/PanelColorChange", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TechTreePanelStateUICtrl;

        private TechUpgradeOverviewUIController m_overviewPanelCtrl;
        private TechUpgradeTreeUIController m_techTreeCtrl;
        private SystemDescriptionController m_descriptionCtrl;
        private List<TechCategoryToggleUIController> m_techCategoryToggleCtrlList =
            new List<TechCategoryToggleUIController>();
        /// <summary>
        /// Maps ConfigDataTechUITypeInfo.ID to its item controller across all categories.
        /// UpdateTechCategoryAndTypeToggle uses it to mark one selected item.
        /// </summary>
        private Dictionary<int, TechTypeToggleUIController> m_techUITypeIdToToggleCtrlDict =
            new Dictionary<int, TechTypeToggleUIController>();

        #region Callback
        /// <summary>
        /// The total bar's fill is mapped into 0.07..0.926 rather than 0..1, so 0% learnt still
        /// shows a 0.07 fill and 100% stops at 0.926.
        /// </summary>
        private const float TotalProgerssFillStartValue = 0.07f;
        private const float TotalProgerssFillEndValue = 0.926f;

        /// <summary>
        /// builtin callbacks
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The tree panel is switched on only while its controllers are created and fetched,
            // then switched off so the screen opens with the tree hidden.
            TechTreePanel.SetActive(true);
            PrefabControllerCreater.CreateAllControllers(TechTreePanel);
            m_techTreeCtrl = TechTreePanel.GetComponent<TechUpgradeTreeUIController>();
            TechTreePanel.SetActive(false);

            // Every existing child of the toggle content, the template included, gets its
            // controllers created, starts unselected, and is registered in list order. Later
            // indexing by position relies on this order.
            for (var i = 0; i < TechCategoryGroup.transform.childCount; i++)
            {
                var go = TechCategoryGroup.transform.GetChild(i).gameObject;
                PrefabControllerCreater.CreateAllControllers(go);
                var cate = go.GetComponent<TechCategoryToggleUIController>();
                cate.SetToggleState(false);
                m_techCategoryToggleCtrlList.Add(cate);
            }
            // Hides the item template so it does not show inside the first category toggle.
            // CreateAllTechToggles turns it on only while cloning.
            TechTypeItemPrefab.SetActive(false);

            SetButtonClickListener("WeaponModelButton", OnWeaponModelButtonClick);
            SetButtonClickListener("ShipModelButton", OnShipModelButtonClick);
            SetButtonClickListener("ProduceModelButton", OnProduceModelButtonClick);
            SetButtonClickListener("CommandModelButton", OnCommandModelButtonClick);
            SetButtonClickListener("ProjectModelButton", OnProjectModelButtonClick);
            SetButtonClickListener("ElectricModelButton", OnElectricModelButtonClick);

            // Can come back null when no such child exists. ShowOrHideSystemDescriptionButton
            // checks for that.
            m_descriptionCtrl = GetComponentInChildren<SystemDescriptionController>();
            
        }
        #endregion

        #region EventHanlder
        /// <summary>
        /// Drops all outside subscribers to the toggle events and clears the category toggles and
        /// the tree. The category list is emptied, so a later CreateAllTechToggles would start
        /// rebuilding it from index 0.
        /// </summary>
        public override void Clear()
        {
            EventOnTechCategoryToggleValueChanged = null;
            EventOnTechTypeToggleValueChanged = null;

            foreach (var ctrl in m_techCategoryToggleCtrlList)
            {
                ctrl.Clear();
            }

            m_techCategoryToggleCtrlList.Clear();
            m_techTreeCtrl.Clear();
        }
        #endregion

        #region Method
        /// <summary>
        /// The dictionary needs an entry, even an empty list, for every TechType value, because
        /// both passes in CreateAllTechToggles index it directly. resDict is passed through to the
        /// toggles and items as their resource source.
        /// </summary>
        public void InitTechUpgradeManageUI(Dictionary<TechType, List<ConfigDataTechUITypeInfo>> techCategoryToTechTypeListInfoDict,
            Action<TechCategoryToggleUIController> onCategoryToggleSelected, Action<int> onTechTypeToggleSeleced,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            CreateAllTechToggles(techCategoryToTechTypeListInfoDict, onCategoryToggleSelected, onTechTypeToggleSeleced, resDict);

            InitOverviewInfo(resDict);
        }

        /// <summary>
        /// Builds an effect process that drives the root state controller into "Show" or "Close".
        /// Parallel mode is passed to the process factory.
        /// </summary>
        public CommonUIStateEffectProcess GetMainUIProcess(bool isShow)
        {
            var info = new UIPlayingEffectInfo(m_commonUIStateCtrl, isShow ? "Show" : "Close");
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, info);
            return process;
        }

        /// <summary>
        /// Works in two passes over the TechType values in enum order. The first fills category
        /// headers, creating toggles as needed. The second clones one item per
        /// ConfigDataTechUITypeInfo into the matching toggle. Both passes walk the same order, so
        /// toggle list index n belongs to the nth TechType value.
        /// </summary>
        private void CreateAllTechToggles(Dictionary<TechType, List<ConfigDataTechUITypeInfo>> techCategoryToTechTypeListInfoDict,
            Action<TechCategoryToggleUIController> onCategoryToggleSelected, Action<int> onTechTypeToggleSeleced, 
            Dictionary<string, UnityEngine.Object> resDict)
        {
            var idx = 0;
            foreach (TechType techType in Enum.GetValues(typeof(TechType)))
            {
                // idx rises by one per category, so GetCategoryToggleCtrl reuses the scene toggles
                // first and then appends one clone per extra category.
                var techCategoryToggle = GetCategoryToggleCtrl(idx++);
                var configDataTechTypeInfo = ConfigDataLoader.GetConfigDataTechTypeInfo((int)techType);
                techCategoryToggle.InitTechCategoryInfo(configDataTechTypeInfo,
                    techCategoryToTechTypeListInfoDict[techType], resDict);
                techCategoryToggle.SetToggleValueChangedListener("CategoryToggle", OnTechCategoryToggleValueChanged);
            }

            // Second pass: idx counts every category, matching the toggle list that holds every
            // category.
            idx = 0;

            foreach (TechType techType in Enum.GetValues(typeof(TechType)))
            {
                var configTechUITypes = techCategoryToTechTypeListInfoDict[techType];
                // Empty categories still advance idx, so the next category's items land in the
                // right toggle.
                if (configTechUITypes.Count == 0)
                {
                    idx++;
                    continue;
                }

                // The template is activated before cloning so that each clone starts active. Its
                // controllers are created once, only if the template lacks one.
                TechTypeItemPrefab.SetActive(true);
                var ctrl = TechTypeItemPrefab.GetComponent<TechTypeToggleUIController>();
                if (ctrl == null)
                {
                    PrefabControllerCreater.CreateAllControllers(TechTypeItemPrefab);
                }

                foreach (var configUITypeInfo in configTechUITypes)
                {
                    var go = GameObject.Instantiate(TechTypeItemPrefab);
                    var techTypeCtrl = go.GetComponent<TechTypeToggleUIController>();
                    // The clone's fields are bound before any init or listener call on it.
                    techTypeCtrl.BindFields();
                    techTypeCtrl.InitTechUITypeInfo(configUITypeInfo, resDict);
                    techTypeCtrl.SetButtonClickListener("TechUITypeButton", OnTechTypeButtonClick);
                    m_techCategoryToggleCtrlList[idx].AddChildTechUITypeItem(go);
                    // Assigned by ID, so a repeated ID replaces the earlier controller in the map,
                    // while both items stay in the list.
                    m_techUITypeIdToToggleCtrlDict[configUITypeInfo.ID] = techTypeCtrl;
                }
                TechTypeItemPrefab.SetActive(false);
                idx++;
            }

            // The callbacks are assigned, not added, so they replace any earlier subscribers to
            // these events.
            EventOnTechCategoryToggleValueChanged = onCategoryToggleSelected;
            EventOnTechTypeToggleValueChanged = onTechTypeToggleSeleced;
        }

        /// <summary>
        /// Overview tiles are matched to TechType values by child position: tile 0 gets the first
        /// enum value, and so on. Values past the last tile are skipped. Each tile must have a
        /// "NameText" child carrying a Text.
        /// </summary>
        private void InitOverviewInfo(Dictionary<string, UnityEngine.Object> resDict)
        {
            OverviewPanel.SetActive(true);
            int idx = 0;
            foreach (TechType techType in Enum.GetValues(typeof(TechType)))
            {
                if (idx >= OverviewModuleGroup.transform.childCount)
                {
                    break;
                }

                var child = OverviewModuleGroup.transform.GetChild(idx++);

                var configDataTechTypeInfo = ConfigDataLoader.GetConfigDataTechTypeInfo((int)techType);
                var nameText = child.Find("NameText").gameObject.GetComponent<Text>();
                nameText.text = StringTableProvider.GetStringInDefaultStringTable(configDataTechTypeInfo.NameStrKey);
            }

            OverviewPanel.SetActive(false);

            // The overview controller is added to the panel at run time, not taken from the scene,
            // and is initialised once here.
            m_overviewPanelCtrl = OverviewPanel.AddComponent<TechUpgradeOverviewUIController>();
            m_overviewPanelCtrl.Init();
        }

        /// <summary>
        /// Example: with selCategory 2 only the toggle whose TechCategoryId is 2 is set on. Every
        /// other toggle is set off. Every item is set unselected except the one whose ID equals
        /// selTypeId; an ID that matches none leaves all items unselected.
        /// </summary>
        public void UpdateTechCategoryAndTypeToggle(int selCategory, int selTypeId)
        {
            foreach (var ctrl in m_techCategoryToggleCtrlList)
            {
                ctrl.SetToggleState(ctrl.TechCategoryId == selCategory);
            }

            foreach (var idToCtrl in m_techUITypeIdToToggleCtrlDict)
            {
                idToCtrl.Value.SetSelectedState(idToCtrl.Key == selTypeId);
            }
        }

        /// <summary>
        /// True only when the tree panel has a current state and it is not "Close". A panel with no
        /// state yet counts as hidden.
        /// </summary>
        public bool IsNeedPlayTechTreeHideAnim()
        {
            var state = m_techTreeCtrl.PanelUIStateCtrl.GetCurrentUIState();
            return !(state == null || state.StateName == "Close");
        }

        /// <summary>
        /// Takes the category as an int and casts it to TechType. Values missing from the switch
        /// play nothing. Note the pairings: HiredCaptain maps to the Management tile, Engineering
        /// to ShipProject, and Produce to Manufacture.
        /// </summary>
        public void ShowModelButtonClickAnim(int category)
        {
            switch ((TechType)category)
            {
                case TechType.TechType_Weapon:
                    WeaponModelStateCtrl.SetToUIStateExtra("Show", false, true);
                    break;
                case TechType.TechType_Ship:
                    ShipModelStateCtrl.SetToUIStateExtra("Show", false, true);
                    break;
                case TechType.TechType_Produce:
                    ProduceModelStateCtrl.SetToUIStateExtra("Show", false, true);
                    break;
                case TechType.TechType_HiredCaptain:
                    CommandModelStateCtrl.SetToUIStateExtra("Show", false, true);
                    break;
                case TechType.TechType_Engineering:
                    ProjectModelStateCtrl.SetToUIStateExtra("Show", false, true);
                    break;
                case TechType.TechType_Electronics:
                    ElectricModelStateCtrl.SetToUIStateExtra("Show", false, true);
                    break;
            }
        }

        /// <summary>
        /// Plays the select effect on the first toggle whose TechCategoryId matches, and stops
        /// there.
        /// </summary>
        public void ShowToggleSelectEffect(int category)
        {
            foreach (var ctrl in m_techCategoryToggleCtrlList)
            {
                if (ctrl.TechCategoryId == category)
                {
                    ctrl.PlayToggleSelectEffect();
                    break;
                }
            }
        }

        /// <summary>
        /// Both dictionaries are summed over all their entries for the overall figures. Per-tile
        /// lookups then need a key for every TechType that has a tile.
        /// </summary>
        public void SetTechOverViewPanelData(Dictionary<TechType, int> category2LearntTechLevelCountDict,
            Dictionary<TechType, int> category2TotalTechLevelCountDict)
        {
            var totalLearntTech = 0;
            var totalTech = 0;
            foreach (var pair in category2LearntTechLevelCountDict)
            {
                totalLearntTech += pair.Value;
            }
            foreach (var pair in category2TotalTechLevelCountDict)
            {
                totalTech += pair.Value;
            }

            // Example: 30 learnt of 120 total gives a rate of 0.25. The text reads "25", since the
            // cast drops any fraction. The fill becomes 0.07 + 0.856 × 0.25 = 0.284.
            var rate = totalLearntTech * 1.0f / totalTech;
            OverviewValueText.text = ((int)(rate * 100)).ToString();
            var delta = TotalProgerssFillEndValue - TotalProgerssFillStartValue;
            TotalProcessbar.fillAmount =  TotalProgerssFillStartValue+ (delta * rate);

            var idx = 0;
            foreach (TechType techType in Enum.GetValues(typeof(TechType)))
            {
                if (idx >= OverviewModuleGroup.transform.childCount)
                {
                    break;
                }

                // Tiles are walked in the same enum-to-child order as InitOverviewInfo. Each tile
                // needs "ValueText", "TotalText" and "ProgressBarImage" children.
                var child = OverviewModuleGroup.transform.GetChild(idx++);

                var valText = child.Find("ValueText").gameObject.GetComponent<Text>();
                var totalText = child.Find("TotalText").gameObject.GetComponent<Text>();
                valText.text = category2LearntTechLevelCountDict[techType].ToString();
                totalText.text = category2TotalTechLevelCountDict[techType].ToString();
                var progressBar = child.Find("ProgressBarImage").gameObject.GetComponent<Image>();
                // A category with a total of zero shows an empty bar instead of dividing by zero.
                // Otherwise the fill is the plain learnt/total ratio with no start or end offset.
                if (category2TotalTechLevelCountDict[techType] > 0)
                {
                    progressBar.fillAmount = category2LearntTechLevelCountDict[techType] * 1.0f / category2TotalTechLevelCountDict[techType];
                }else
                {
                    progressBar.fillAmount = 0;
                }
            }
        }

        /// <summary>
        /// The tree data is refreshed first, then the panel colour state is switched to a name per
        /// category, for example Produce to "Manufacture" and HiredCaptain to "Command". A category
        /// missing from the switch keeps its previous colour state.
        /// </summary>
        public void UpdateTechTreeInfo(TechType selectCategory, List<ConfigDataTechInfo> techInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_techTreeCtrl.UpdateTechTreeInfo(techInfoList, resDict);

            switch (selectCategory)
            {
                case TechType.TechType_Weapon:
                    TechTreePanelStateUICtrl.SetToUIStateExtra("Weapon", false, true);
                    break;
                case TechType.TechType_Ship:
                    TechTreePanelStateUICtrl.SetToUIStateExtra("Ship", false, true);
                    break;
                case TechType.TechType_Produce:
                    TechTreePanelStateUICtrl.SetToUIStateExtra("Manufacture", false, true);
                    break;
                case TechType.TechType_HiredCaptain:
                    TechTreePanelStateUICtrl.SetToUIStateExtra("Command", false, true);
                    break;
                case TechType.TechType_Electronics:
                    TechTreePanelStateUICtrl.SetToUIStateExtra("Electronic", false, true);
                    break;
                case TechType.TechType_Engineering:
                    TechTreePanelStateUICtrl.SetToUIStateExtra("Engineering", false, true);
                    break;
            }
        }

        public void ShowOrHideSystemDescriptionButton(bool isShow)
        {
            if (m_descriptionCtrl != null)
            {
                m_descriptionCtrl.ShowOrHideButton(isShow);
            }
        }

        /// <summary>
        /// 获取分类科技开关控制器
        /// </summary>
        private TechCategoryToggleUIController GetCategoryToggleCtrl(int idx)
        {
            if (idx < m_techCategoryToggleCtrlList.Count)
            {
                return m_techCategoryToggleCtrlList[idx];
            }

            var toggleObj = GameObject.Instantiate(TechCategoryTogglePrefab);
            toggleObj.transform.SetParent(TechCategoryGroup.transform, false);
            toggleObj.transform.SetAsLastSibling();
            var ctrl = toggleObj.GetComponent<TechCategoryToggleUIController>();
            // The clone's fields are bound before its controller is stored and returned for init.
            ctrl.BindFields();
            m_techCategoryToggleCtrlList.Add(ctrl);
            return ctrl;
        }

        /// <summary>
        /// Indexes the toggle list with the enum value minus one, so a TechType with value 1 maps
        /// to list entry 0. It relies on the list being filled in enum order, as
        /// CreateAllTechToggles does.
        /// </summary>
        public RectTransform GetCatagoryToggleTransByType(TechType type)
        {
            return m_techCategoryToggleCtrlList[(int)type - 1].transform as RectTransform;
        }

        /// <summary>
        /// Uses the same value-minus-one lookup, then takes the toggle's second child and returns
        /// its index-th child as a RectTransform.
        /// </summary>
        public RectTransform GetTechTransInTechType(TechType type, int index)
        {
            var tran = m_techCategoryToggleCtrlList[(int)type - 1].transform.GetChild(1);
            return tran.GetChild(index) as RectTransform;
        }
        #endregion

        #region UIEvent

        /// <summary>
        /// This and the five handlers below ignore the clicked controller and raise
        /// EventOnModelButtonClick with the fixed TechType of their tile. Nothing is raised when
        /// there are no subscribers.
        /// </summary>
        private void OnWeaponModelButtonClick(UIControllerBase ctrl)
        {
            if(EventOnModelButtonClick != null)
            {
                EventOnModelButtonClick(TechType.TechType_Weapon);
            }
        }

        private void OnShipModelButtonClick(UIControllerBase ctrl)
        {
            if (EventOnModelButtonClick != null)
            {
                EventOnModelButtonClick(TechType.TechType_Ship);
            }
        }

        private void OnProduceModelButtonClick(UIControllerBase ctrl)
        {
            if (EventOnModelButtonClick != null)
            {
                EventOnModelButtonClick(TechType.TechType_Produce);
            }
        }

        private void OnCommandModelButtonClick(UIControllerBase ctrl)
        {
            if (EventOnModelButtonClick != null)
            {
                EventOnModelButtonClick(TechType.TechType_HiredCaptain);
            }
        }

        private void OnProjectModelButtonClick(UIControllerBase ctrl)
        {
            if (EventOnModelButtonClick != null)
            {
                EventOnModelButtonClick(TechType.TechType_Engineering);
            }
        }

        private void OnElectricModelButtonClick(UIControllerBase ctrl)
        {
            if (EventOnModelButtonClick != null)
            {
                EventOnModelButtonClick(TechType.TechType_Electronics);
            }
        }

        /// <summary>
        /// Raised on every value change, both on and off, because isSelected is not forwarded.
        /// Listeners get the category controller and must read its state themselves.
        /// </summary>
        private void OnTechCategoryToggleValueChanged(UIControllerBase ctrl, bool isSelected)
        {
            var categoryCtrl = ctrl.gameObject.GetComponent<TechCategoryToggleUIController>();
            if (categoryCtrl != null && EventOnTechCategoryToggleValueChanged != null)
            {
                EventOnTechCategoryToggleValueChanged(categoryCtrl);
            }
        }

        /// <summary>
        /// Forwards only the clicked item's TechUITypeId. The caller is then expected to call
        /// UpdateTechCategoryAndTypeToggle to show the selection.
        /// </summary>
        private void OnTechTypeButtonClick(UIControllerBase ctrl)
        {
            var techTypeCtrl = ctrl.gameObject.GetComponent<TechTypeToggleUIController>();
            if (techTypeCtrl != null && EventOnTechTypeToggleValueChanged != null)
            {
                EventOnTechTypeToggleValueChanged(techTypeCtrl.TechUITypeId);
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// Null until InitOverviewInfo has run, since that is where the component is added.
        /// </summary>
        public TechUpgradeOverviewUIController OverviewPanelCtrl
        {
            get
            {
                return m_overviewPanelCtrl;
            }
        }

        /// <summary>
        /// Set in OnBindFiledsCompleted from the tree panel and used by IsNeedPlayTechTreeHideAnim
        /// and UpdateTechTreeInfo.
        /// </summary>
        public TechUpgradeTreeUIController TechTreeCtrl
        {
            get
            {
                return m_techTreeCtrl;
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Replaced by the callback passed to InitTechUpgradeManageUI and cleared by Clear.
        /// </summary>
        public event Action<TechCategoryToggleUIController> EventOnTechCategoryToggleValueChanged;
        /// <summary>
        /// Raised by the six overview tile buttons. Clear does not reset it, so its subscribers
        /// stay in place after Clear.
        /// </summary>
        public event Action<TechType> EventOnModelButtonClick;
        public event Action<int> EventOnTechTypeToggleValueChanged;
        #endregion
    }
}
