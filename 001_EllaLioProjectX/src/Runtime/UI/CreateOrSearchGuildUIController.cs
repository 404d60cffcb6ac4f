/*
 * Drives a guild panel with two tabs: a search tab that lists guilds in a recycled vertical scroll
 * view, and an establish tab with a name field, a code field and a cost and level check. Callers
 * push data in through UpdateItemList (guilds plus the player's own applications) and
 * SetCreatePanelInfo (level and money). Each pooled row then pulls its guild from the stored list
 * when the scroll view asks it to fill. The name and code inputs are validated on every edit and
 * on end edit, leaving two flags that CheckCreateGuildParameter combines. Every member first
 * checks its static DelegateBridge field and, when that is set, hands the whole call to it instead
 * of running the body. OnBindFiledsCompleted wires the pool and all listeners, so it must run
 * before rows or inputs do anything.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using IL;
using MarchingBytes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CreateOrSearchGuildUIController : UIControllerBase
    {
        private const string PoolName = "GuildArmyGroupPool";
        /// <summary>
        /// Index of the name option in the search type dropdown; OnBindFiledsCompleted adds the
        /// code option first (index 0) and the name option second (index 1).
        /// </summary>
        private const int NameValue = 1;
        /// <summary>
        /// Passed unchanged to every row filled in ItemFillEvent.
        /// </summary>
        public Action<uint> m_eventOnGotoGuildButtonClick;
        /// <summary>
        /// Passed to every filled row; the row receives it together with the guild info.
        /// </summary>
        public Action<uint, Action<bool>> m_eventOnItemClick;
        /// <summary>
        /// Replaced on each UpdateItemList call and handed to every row filled after that.
        /// </summary>
        public Dictionary<string, Object> m_dynamicResCacheDict;
        /// <summary>
        /// Stays false until CheckNameInput gets a result that falls to its default branch; every
        /// check resets it first, so an empty or rejected name clears it.
        /// </summary>
        private bool m_guildNameLegitimate;
        /// <summary>
        /// Same rule as the name flag, driven by CheckCodeNumberInput.
        /// </summary>
        private bool m_guildCodeNumberLegitimate;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateController;

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./ToggleGroup/SearchToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_searchToggle;

        [AutoBind("./ToggleGroup/EstablishToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_establishToggle;

        [AutoBind("./ToggleGroup/CreateGuildMaskButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_createGuildMaskButton;

        [AutoBind("./SearchAndEstablishGroup/SearchGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_searchGroup;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_establishGroup;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/EstablishGroup/BlackImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_onDisableStateButton;

        /// <summary>
        /// Binds to the same object as m_searchGroup; UpdateItemList switches it between "Empty"
        /// and "Normal".
        /// </summary>
        [AutoBind("./SearchAndEstablishGroup/SearchGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_searchGroupStateCtrl;

        [AutoBind("./SearchAndEstablishGroup/SearchGroup/InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_searchInputField;

        [AutoBind("./SearchAndEstablishGroup/SearchGroup/InputField/Placeholder", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_searchInputPlaceholder;

        [AutoBind("./SearchAndEstablishGroup/SearchGroup/InputField/Placeholder_Name", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_searchInputPlaceholderName;
        [AutoBind("./SearchAndEstablishGroup/SearchGroup/InputField/Placeholder_Code", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_searchInputPlaceholderCode;

        [AutoBind("./SearchAndEstablishGroup/SearchGroup/SearchButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_searchButton;

        /// <summary>
        /// Supplies the row objects for the scroll view; every object it creates is set up by
        /// EventOnPoolObjectCreated.
        /// </summary>
        [AutoBind("./SearchAndEstablishGroup/SearchGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_objectPool;

        /// <summary>
        /// Same object as the pool; UpdateItemList sets its totalCount from the stored guild list.
        /// </summary>
        [AutoBind("./SearchAndEstablishGroup/SearchGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_loopVerticalScroll;

        /// <summary>
        /// Option 0 is search by code and option 1 is search by name, as added in
        /// OnBindFiledsCompleted.
        /// </summary>
        [AutoBind("./SearchAndEstablishGroup/SearchGroup/SortGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown m_searchTypeDropdown;

        [AutoBind("./SearchAndEstablishGroup/SearchGroup/Dropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown m_guildCountrySearchDropdown;
        
        [AutoBind("./SearchAndEstablishGroup/SearchGroup/Dropdown", AutoBindAttribute.InitState.NotInit, false)]
        public GuildRegionController m_searchGuildLanguageTypeController;

        /// <summary>
        /// Shown while the search field holds text, together with disabling the region dropdown.
        /// </summary>
        [AutoBind("./SearchAndEstablishGroup/SearchGroup/Dropdown/MaskImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_searchRegionMask;
        
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/EstablishGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_establishGroupStateCtrl;

        /// <summary>
        /// Same object as m_costText; switched between "Normal" and "Red" by whether the player has
        /// enough money.
        /// </summary>
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/EstablishGroup/EstablishButton/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_costTextStateCtrl;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/NameGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildNameStateCtrl;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/NameGroup/NameInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_guildNameInputField;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/NumberInputField", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildCodeNumberStateCtrl;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/NumberInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_guildCodeNumberInputField;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/Dropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown m_guildCountryDropdown;
        
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/Dropdown", AutoBindAttribute.InitState.NotInit, false)]
        public GuildRegionController m_guildLanguageTypeController;
        
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/EstablishGroup/EstablishButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_createGuildButton;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/ToggleGroup/FreedomToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_freedomToggle;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/ToggleGroup/AuditToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_auditToggle;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/EstablishGroup/EstablishButton/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_costText;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/EstablishGroup/HintInsufficientLevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_hintText;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/CompileButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_compileButton;

        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/TempButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tempButton;

        /// <summary>
        /// One static delegate per member; while a field is null, the C# body of that member runs.
        /// </summary>
        private static DelegateBridge __Hotfix_GetMainStateEffectInfo;
        private static DelegateBridge __Hotfix_UpdateItemList;
        private static DelegateBridge __Hotfix_SetTogglePanelStateCtrl;
        private static DelegateBridge __Hotfix_CheckCreateGuildParameter;
        private static DelegateBridge __Hotfix_ShowCreateErrorNotice;
        private static DelegateBridge __Hotfix_SetCreatePanelInfo;
        private static DelegateBridge __Hotfix_ResetCreateGuildPanel;
        private static DelegateBridge __Hotfix_get_SearchGuildName;
        private static DelegateBridge __Hotfix_get_GuildName;
        private static DelegateBridge __Hotfix_get_GuildCodeNumber;
        private static DelegateBridge __Hotfix_get_LanguageType;
        private static DelegateBridge __Hotfix_get_SearchLanguageType;
        private static DelegateBridge __Hotfix_get_IsGuildNameSearchType;
        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static DelegateBridge __Hotfix_SearchTextChanged;
        private static DelegateBridge __Hotfix_EventOnPoolObjectCreated;
        private static DelegateBridge __Hotfix_ItemFillEvent;
        private static DelegateBridge __Hotfix_CheckNameInput;
        private static DelegateBridge __Hotfix_CheckCodeNumberInput;
        private static DelegateBridge __Hotfix_LoadLocalizedString;
        private static DelegateBridge __Hotfix_OnDropDownChange;
        private static DelegateBridge __Hotfix_get_m_needLevel;
        private static DelegateBridge __Hotfix_get_m_guildMaxCount;
        private static DelegateBridge __Hotfix_get_m_needCost;

        /// <summary>
        /// Starts empty, so a fill request before the first UpdateItemList finds every index out of
        /// range and fills nothing.
        /// </summary>
        private List<ProGuildSimplestInfo> m_guildList = new List<ProGuildSimplestInfo>();
        private List<uint> m_selfApplyList = new List<uint>();

        /// <summary>
        /// Builds the play info for the root state controller, choosing the "Show" state when
        /// isShow is true and "Close" otherwise.
        /// </summary>
        public UIPlayingEffectInfo GetMainStateEffectInfo(bool isShow)
        {
            DelegateBridge hotfix = __Hotfix_GetMainStateEffectInfo;

            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp4220(this, isShow);
            }

            return new UIPlayingEffectInfo(this.m_mainStateController, isShow ? "Show" : "Close");
        }

        /// <summary>
        /// Stores the lists by reference, so later changes the caller makes to them appear on the
        /// next refill. guildList must not be null, since its Count is read first. The scroll view
        /// is then rebuilt from startIndex, and the search tab is selected.
        /// </summary>
        internal void UpdateItemList(List<ProGuildSimplestInfo> guildList, List<uint> selfApplyList, Dictionary<string, Object> dynamicResCacheDict, int startIndex = 0)
        {
            DelegateBridge hotfix = __Hotfix_UpdateItemList;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp4171(this, guildList, selfApplyList, dynamicResCacheDict, startIndex);
            }
            else
            {
                // A list with zero guilds shows the "Empty" state; any other count shows "Normal".
                this.m_searchGroupStateCtrl.SetToUIStateExtra(guildList.Count == 0 ? "Empty" : "Normal");
                this.m_guildList = guildList;
                this.m_selfApplyList = selfApplyList;
                this.m_dynamicResCacheDict = dynamicResCacheDict;
                // The scroll view needs the new cell count before RefillCells, so that it asks for
                // fills only for indices 0 to Count minus 1.
                this.m_loopVerticalScroll.totalCount = this.m_guildList.Count;
                this.m_loopVerticalScroll.RefillCells(startIndex);
                // Selects the search toggle, so the panel switches to the list that was just
                // filled.
                this.m_searchToggle.isOn = true;
            }
        }

        /// <summary>
        /// Keeps exactly one of the two groups active: true shows search and hides establish, and
        /// false does the reverse.
        /// </summary>
        public void SetTogglePanelStateCtrl(bool isSearchPanel)
        {
            DelegateBridge hotfix = __Hotfix_SetTogglePanelStateCtrl;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp18(this, isSearchPanel);
            }
            else
            {
                this.m_searchGroup.SetActive(isSearchPanel);
                this.m_establishGroup.SetActive(!isSearchPanel);
            }
        }

        /// <summary>
        /// Only the empty case is marked here; the return value comes from the two flags the input
        /// checks left. Example: an untouched name field gets "Hint03", and its flag is still
        /// false, so the result is false.
        /// </summary>
        public bool CheckCreateGuildParameter()
        {
            DelegateBridge hotfix = __Hotfix_CheckCreateGuildParameter;

            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp9(this);
            }

            if (string.IsNullOrEmpty(this.GuildName))
            {
                this.m_guildNameStateCtrl.SetToUIStateExtra("Hint03");
            }

            if (string.IsNullOrEmpty(this.GuildCodeNumber))
            {
                this.m_guildCodeNumberStateCtrl.SetToUIStateExtra("Hint04");
            }
            
            // Both flags must be true. They reflect the latest CheckNameInput and
            // CheckCodeNumberInput results, not a new validation of the current text.
            return this.m_guildNameLegitimate && this.m_guildCodeNumberLegitimate;
        }

        /// <summary>
        /// Maps a result code from guild creation onto the hint state of one input group. Any code
        /// that is not listed leaves both groups as they were.
        /// </summary>
        public void ShowCreateErrorNotice(int errorCode)
        {
            DelegateBridge hotfix = __Hotfix_ShowCreateErrorNotice;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp31(this, errorCode);
            }
            else
            {
                switch (errorCode)
                {
                    // The first three cases mark the name group.
                    case -1823:
                        {
                            this.m_guildNameStateCtrl.SetToUIStateExtra("Hint01");
                            break;
                        }

                    case -1809:
                    {
                        this.m_guildNameStateCtrl.SetToUIStateExtra("Hint02");
                        break;
                    }

                    case -1808:
                    {
                        this.m_guildNameStateCtrl.SetToUIStateExtra("Hint05");
                        break;
                    }

                    // These two cases mark the code group.
                    case -1822:
                    {
                        this.m_guildCodeNumberStateCtrl.SetToUIStateExtra("Hint03");
                        break;
                    }

                    case -1824:
                    {
                        this.m_guildCodeNumberStateCtrl.SetToUIStateExtra("Hint05");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Both thresholds are read from config on each access. Example with a level of 10 and a
        /// cost of 500: level 8 with 1000 money shows "InsufficientLevel" and normal cost text.
        /// Level 12 with 300 money first sets "Normal", then overwrites it with "GoldInadequate"
        /// and shows red cost text.
        /// </summary>
        public void SetCreatePanelInfo(int level, ulong tradeMoney)
        {
            DelegateBridge hotfix = __Hotfix_SetCreatePanelInfo;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1412(this, level, tradeMoney);
            }
            else
            {
                this.m_costText.text = this.m_needCost.ToString();
                this.m_hintText.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NeedCommanderLevel), this.m_needLevel);
                var isLevelEnough = level >= this.m_needLevel;
                // tradeMoney is unsigned, so the configured cost is cast to ulong before the
                // comparison.
                var isMoneyEnough = tradeMoney >= (ulong) this.m_needCost;
                this.m_establishGroupStateCtrl.SetToUIStateExtra(isLevelEnough ? "Normal" : "InsufficientLevel");
                this.m_costTextStateCtrl.SetToUIStateExtra(isMoneyEnough ? "Normal" : "Red");
                // A level shortage takes priority: the money state replaces the group state only
                // when the level is already enough.
                if (isLevelEnough)
                    this.m_establishGroupStateCtrl.SetToUIStateExtra(isMoneyEnough ? "Normal" : "GoldInadequate");
                // Selects the establish toggle, so the panel opens on the creation tab after the
                // info is set.
                this.m_establishToggle.isOn = true;
            }
        }

        /// <summary>
        /// Clears the three text fields; when the text really changes, their onValueChanged
        /// listeners run with an empty string, which clears the validity flags and re-enables the
        /// search region dropdown. Both input groups are then forced back to "Normal".
        /// </summary>
        public void ResetCreateGuildPanel()
        {
            DelegateBridge hotfix = __Hotfix_ResetCreateGuildPanel;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1(this);
            }
            else
            {
                this.m_searchInputField.text = string.Empty;
                this.m_guildNameInputField.text = string.Empty;
                this.m_guildCodeNumberInputField.text = string.Empty;
                this.m_guildNameStateCtrl.SetToUIStateExtra("Normal");
                this.m_guildCodeNumberStateCtrl.SetToUIStateExtra("Normal");
            }
        }

        /// <summary>
        /// Returns the raw field text, with no trimming or validation.
        /// </summary>
        public string SearchGuildName
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_SearchGuildName;

                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp33(this);
                }

                return this.m_searchInputField.text;
            }
        }

        public string GuildName
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_GuildName;

                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp33(this);
                }

                return this.m_guildNameInputField.text;
            }
        }

        /// <summary>
        /// Returned as typed text; it is neither parsed nor checked here, so callers rely on the
        /// validity flag.
        /// </summary>
        public string GuildCodeNumber
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_GuildCodeNumber;

                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp33(this);
                }

                return this.m_guildCodeNumberInputField.text;
            }
        }

        /// <summary>
        /// Converts the establish dropdown's selected index into a language type through the region
        /// controller, then returns it as an int.
        /// </summary>
        public int LanguageType
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_LanguageType;

                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp69(this);
                }
                return (int) this.m_guildLanguageTypeController.GetLanguageTypeOfIndex(this.m_guildCountryDropdown.value);
            }
        }
        /// <summary>
        /// Looks up the search dropdown's selected index through m_guildLanguageTypeController and
        /// returns the result as an int.
        /// </summary>
        public int SearchLanguageType
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_SearchLanguageType;

                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp69(this);
                }
                return (int) this.m_guildLanguageTypeController.GetLanguageTypeOfIndex(this.m_guildCountrySearchDropdown.value);
            }
        }

        /// <summary>
        /// True only when index 1 (the name option) is selected; index 0 means search by code.
        /// </summary>
        public bool IsGuildNameSearchType
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_IsGuildNameSearchType;

                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp9(this);
                }

                return this.m_searchTypeDropdown.value == 1;
            }
        }

        /// <summary>
        /// Runs once the AutoBind fields are filled. It registers every listener this class relies
        /// on, creates the row pools, fills the search type options and localizes the two
        /// placeholder sources.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            DelegateBridge hotfix = __Hotfix_OnBindFiledsCompleted;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Set before the base call, so that the base implementation already sees it
                // enabled.
                base.AutoInitLocalizedString = true;
                base.OnBindFiledsCompleted();
                // Subscribing before CreatePools means that objects made during pool creation also
                // get their row controller set up and their fill callback registered.
                this.m_objectPool.EventOnPoolObjectCreated += new Action<string, GameObject>(this.EventOnPoolObjectCreated);
                this.m_objectPool.CreatePools();
                // Validation runs both while typing and when editing ends, so the flags and hint
                // states track the latest text.
                this.m_guildNameInputField.onValueChanged.AddListener(new UnityAction<string>(this.CheckNameInput));
                this.m_guildNameInputField.onEndEdit.AddListener(new UnityAction<string>(this.CheckNameInput));
                this.m_guildCodeNumberInputField.onValueChanged.AddListener(new UnityAction<string>(this.CheckCodeNumberInput));
                this.m_guildCodeNumberInputField.onEndEdit.AddListener(new UnityAction<string>(this.CheckCodeNumberInput));
                this.m_searchTypeDropdown.onValueChanged.AddListener(OnDropDownChange);
                this.m_searchTypeDropdown.ClearOptions();
                // The order sets the indices: code at 0, name at 1, which NameValue and
                // IsGuildNameSearchType depend on.
                this.m_searchTypeDropdown.AddOptions(new List<string>()
                {
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildSearchType_GuildCode),
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildSearchType_GuildName),
                });
                // Localizes the hidden placeholder texts, because OnDropDownChange copies their
                // text into the visible placeholder.
                LoadLocalizedString(m_searchInputPlaceholderName);
                LoadLocalizedString(m_searchInputPlaceholderCode);
                m_searchInputField.onValueChanged.AddListener(SearchTextChanged);
            }
        }

        /// <summary>
        /// Locks the region filter while a search term is typed. Example: "abc" disables the
        /// dropdown and shows the mask, and clearing the field to "" re-enables it and hides the
        /// mask.
        /// </summary>
        private void SearchTextChanged(string key)
        {
            DelegateBridge hotfix = __Hotfix_SearchTextChanged;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, key);
            }
            else
            {
                m_guildCountrySearchDropdown.enabled = string.IsNullOrEmpty(key);
                m_searchRegionMask.SetActive(!string.IsNullOrEmpty(key));
            }
        }

        /// <summary>
        /// Called for each object the pool creates. It builds the object's controllers, initializes
        /// the row controller and registers ItemFillEvent so the scroll view can later fill the
        /// row. A row without the controller logs an error and is never filled.
        /// </summary>
        private void EventOnPoolObjectCreated(string str, GameObject obj)
        {
            DelegateBridge hotfix = __Hotfix_EventOnPoolObjectCreated;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, str, obj);
            }
            else
            {
                PrefabControllerCreater.CreateAllControllers(obj);
                CreateOrSearchGuildItemUIController guildItemCtrl = obj.GetComponent<CreateOrSearchGuildItemUIController>();
                if (guildItemCtrl != null)
                {
                    guildItemCtrl.Init();
                    guildItemCtrl.RegisterItemNeedFillEvent(new Action<UIControllerBase>(this.ItemFillEvent));
                }
                else
                {
                    Debug.LogError("CreateOrSearchGuildUIController GetComponent<CreateOrSearchGuildItemUIController>() == null");
                }
            }
        }

        /// <summary>
        /// Fills one row from the stored list by the row's own index. Example: with 3 guilds,
        /// indices 0 to 2 are filled, and index 3 or -1 is skipped. The row is told whether its
        /// Guid is in the player's application list and is given the member cap read from config.
        /// </summary>
        private void ItemFillEvent(UIControllerBase ctrl)
        {
            DelegateBridge hotfix = __Hotfix_ItemFillEvent;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                CreateOrSearchGuildItemUIController controller = ctrl as CreateOrSearchGuildItemUIController;
                if (controller != null)
                {
                    int itemIndex = controller.GetItemIndex();
                    if (itemIndex >= 0 && itemIndex < this.m_guildList.Count)
                    {
                        controller.UpdateGuildItemInfo(this.m_guildList[itemIndex], this.m_selfApplyList.Contains(this.m_guildList[itemIndex].Guid),  m_guildMaxCount, this.m_dynamicResCacheDict, this.m_eventOnGotoGuildButtonClick, this.m_eventOnItemClick, this.m_dynamicResCacheDict);
                    }
                    // Rebuilds the row's layout immediately, even when the index was skipped, so
                    // its size matches whatever content it now has.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(controller.transform as RectTransform);
                }
            }
        }

        /// <summary>
        /// Clears the flag, then validates with sensitive-word checking, the guild name regex and
        /// an extra rule that the first character is not a space. Each failure picks its hint
        /// state; an empty name shows "Normal" but stays invalid. Every other result marks the name
        /// valid.
        /// </summary>
        private void CheckNameInput(string str)
        {
            DelegateBridge hotfix = __Hotfix_CheckNameInput;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, str);
            }
            else
            {
                this.m_guildNameLegitimate = false;
                var inputStringCheckFlag = InputStringCheckFlag.CheckSensitiveWord;
                // The custom predicate ignores its parameter and tests str itself, so a name such
                // as " abc" fails through CustomFunctionCheckFail.
                switch (InputStringValidCheckHelper.CheckInputStringValid(str, 0, inputStringCheckFlag, out _, InputType.InputType_GuildName, ProjectX.Common.GuildBase.NameRegex,
                            s => str[0] != ' '))
                {
                    case InputStringCheckResult.Empty:
                        this.m_guildNameStateCtrl.SetToUIStateExtra("Normal");
                        break;
                    case InputStringCheckResult.SensitiveWord:
                        this.m_guildNameStateCtrl.SetToUIStateExtra("Hint05");
                        break;
                    case InputStringCheckResult.CharacterIllegal:
                    case InputStringCheckResult.InValidRegex:
                        this.m_guildNameStateCtrl.SetToUIStateExtra("Hint02");
                        break;
                    case InputStringCheckResult.CustomFunctionCheckFail:
                        this.m_guildNameStateCtrl.SetToUIStateExtra("Hint04");
                        break;
                    default:
                        this.m_guildNameLegitimate = true;
                        this.m_guildNameStateCtrl.SetToUIStateExtra("Normal");
                        break;
                }
            }
        }

        /// <summary>
        /// Same flow as CheckNameInput but with the code regex and no custom rule. Any result not
        /// listed, success included, marks the code valid.
        /// </summary>
        private void CheckCodeNumberInput(string str)
        {
            DelegateBridge hotfix = __Hotfix_CheckCodeNumberInput;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, str);
            }
            else
            {
                this.m_guildCodeNumberLegitimate = false;
                var inputStringCheckFlag = InputStringCheckFlag.CheckSensitiveWord;
                switch (InputStringValidCheckHelper.CheckInputStringValid(str, 0, inputStringCheckFlag, out _, InputType.InputType_GuildCode, ProjectX.Common.GuildBase.CodeNameRegex))
                {
                    case InputStringCheckResult.Empty:
                        this.m_guildCodeNumberStateCtrl.SetToUIStateExtra("Normal");
                        break;
                    case InputStringCheckResult.SensitiveWord:
                        this.m_guildCodeNumberStateCtrl.SetToUIStateExtra("Hint05");
                        break;
                    case InputStringCheckResult.CharacterIllegal:
                    case InputStringCheckResult.InValidRegex:
                        this.m_guildCodeNumberStateCtrl.SetToUIStateExtra("Hint02");
                        break;
                    default:
                        this.m_guildCodeNumberLegitimate = true;
                        this.m_guildCodeNumberStateCtrl.SetToUIStateExtra("Normal");
                        break;
                }
            }
        }

        /// <summary>
        /// Static, so the delegate receives only the Text. Text with no localization helper
        /// component is left unchanged.
        /// </summary>
        private static void LoadLocalizedString(Text text)
        {
            DelegateBridge hotfix = __Hotfix_LoadLocalizedString;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1(text);
            }
            else
            {
                UITextLocalizationHelper localizationHelper = text.GetComponent<UITextLocalizationHelper>();
                if (localizationHelper != null)
                {
                    localizationHelper.LoadLocatizedString();
                }
            }
        }

        /// <summary>
        /// Copies one of the two localized placeholder texts into the visible placeholder. Value 1
        /// picks the name text, and any other value picks the code text.
        /// </summary>
        private void OnDropDownChange(int value)
        {
            DelegateBridge hotfix = __Hotfix_OnDropDownChange;

            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp31(this, value);
            }
            else
            {
                m_searchInputPlaceholder.text = value == NameValue ? m_searchInputPlaceholderName.text : m_searchInputPlaceholderCode.text;
            }
        }

        /// <summary>
        /// Not a stored field: each read fetches the configured create level again, so
        /// SetCreatePanelInfo reads config several times in one call.
        /// </summary>
        private int m_needLevel
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_m_needLevel;

                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp69(this);
                }

                return ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CreateGuildPlayerLevel).Value;
            }
        }

        /// <summary>
        /// Read from config again on every row fill, then passed to the row as the member cap.
        /// </summary>
        private int m_guildMaxCount
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_m_guildMaxCount;

                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp69(this);
                }

                return ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildMemberCountMax).Value;
            }
        }

        /// <summary>
        /// Read from config on each access; SetCreatePanelInfo reads it once for the cost text and
        /// once for the money check.
        /// </summary>
        private int m_needCost
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_m_needCost;

                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp69(this);
                }

                return ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_CreateGuildTradeMoneyCost).Value;
            }
        }
    }
}
