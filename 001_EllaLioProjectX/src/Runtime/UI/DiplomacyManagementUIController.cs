/*
 * A Unity view controller for a diplomacy management screen that shows either a relation list of
 * friends or enemies or a search list. After binding, it wires both item lists, a sort filter
 * panel and a search type panel, then re-raises their callbacks through its own public events, so
 * an outside task does the handling while this class only holds view references. Callers push data
 * in with InitDiplomacyItemListData and then UpdateGuildDiplomacyItemList or
 * UpdateSigleDiplomacyItem. Screen and panel transitions are not played here: the Get...UIProcess
 * methods build UIProcess objects that the caller runs. A pass-through catcher object is switched
 * on each time the introduce, sort filter or search type panel is asked to open, and off when it
 * is asked to close.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DiplomacyManagementUIController : UIControllerBase
    {
        /// <summary>
        /// Root state controller, driven between Close, ShowRelation and ShowSearch by
        /// GetDiplomacyPanelUIProcess.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        /// <summary>
        /// Background states Guild or Personal, chosen in InitDiplomacyItemListData.
        /// </summary>
        [AutoBind("./BGImages", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_diplomacyStateCtrl;

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_closeButton;

        [AutoBind("./BGImages/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_backButton;

        /// <summary>
        /// Each tab object is bound twice, once as a Button for clicks and once below as a state
        /// controller for its Selected or UnSelect look.
        /// </summary>
        [AutoBind("./ToggleGroup/FriendToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_friendButton;

        [AutoBind("./ToggleGroup/EnemyToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_enemyButton;

        [AutoBind("./ToggleGroup/SearchToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_searchButton;

        [AutoBind("./ToggleGroup/FriendToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_friendButtonStateCtrl;

        [AutoBind("./ToggleGroup/EnemyToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_enemyButtonStateCtrl;

        [AutoBind("./ToggleGroup/SearchToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_searchButtonStateCtrl;

        [AutoBind("./BGImages/Title/ExplainButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_explainButton;

        [AutoBind("./DiplomacyManagementIntroducePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_explainPanelStateCtrl;

        /// <summary>
        /// Activated together with any overlay panel and deactivated when that panel is asked to
        /// close; it starts inactive.
        /// </summary>
        [AutoBind("./BackGroudButton", AutoBindAttribute.InitState.NotInit, false)]
        public PassAllEventUIController m_passEventCtrl;

        [AutoBind("./RelationGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_friendOrEnemyGroupStateCtrl;

        /// <summary>
        /// Only the DiplomacyItemListUIController on this object is used, fetched once in
        /// OnBindFiledsCompleted.
        /// </summary>
        [AutoBind("./RelationGroup/DiplomacyItemList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_friendOrEnemyItemListGameObject;

        [AutoBind("./RelationGroup/EmptyImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_emptyStateCtrl;

        [AutoBind("./RelationGroup/SortGroup/SortPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_sortPanelRoot;

        /// <summary>
        /// Same object as m_sortButton, used for its PanelOpen or PanelClose visual while the sort
        /// panel opens or closes.
        /// </summary>
        [AutoBind("./RelationGroup/SortGroup/SortButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sortButtonStateCtrl;

        [AutoBind("./RelationGroup/SortGroup/SortButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_sortButton;

        [AutoBind("./SearchGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_searchGroupStateCtrl;

        [AutoBind("./SearchGroup/DiplomacyItemList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_searchItemListGameObject;

        /// <summary>
        /// Its text is what GetSearchKey returns and what ChangeSearchState overwrites.
        /// </summary>
        [AutoBind("./SearchGroup/InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_serchInputField;

        [AutoBind("./SearchGroup/InputField/Placeholder", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_serchInputFieldPlaceholderText;

        [AutoBind("./SearchGroup/SearchConfrimButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_searchConfrimButton;

        [AutoBind("./SearchGroup/SortGroup/SortPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_seachTypePanelRoot;

        [AutoBind("./SearchGroup/SortGroup/SortButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_searchTypeButtonStateCtrl;

        [AutoBind("./SearchGroup/SortGroup/SortButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_searchSortButton;

        /// <summary>
        /// Shows the label of the chosen search type, copied from the search type panel's own text
        /// in ChangeSearchState.
        /// </summary>
        [AutoBind("./SearchGroup/SortGroup/SortButton/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_searchTypeText;

        /// <summary>
        /// State names shared by the explain panel, the sort button and the search type button.
        /// </summary>
        private const string StatePanelOpen = "PanelOpen";
        private const string StatePanelClose = "PanelClose";

        private DiplomacyItemListUIController m_searchItemListCtrl;
        private DiplomacyItemListUIController m_friendOrEnemyItemListCtrl;
        /// <summary>
        /// Set when GetIntroducePanelUIProcess builds its process, not when that process finishes
        /// playing.
        /// </summary>
        private bool m_isIntroducePanelShow;
        private DiplomacySortFilterUIController m_sortFilterUICtrl;
        private DiplomacySearchTypeUIController m_searchTypeUICtrl;

        /// <summary>
        /// Runs once after the AutoBind fields are filled; every lookup and subscription below
        /// depends on those bound references.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // Start with the whole screen closed, the explain panel closed and the catcher off, so
            // no overlay counts as open.
            m_stateCtrl.SetToUIStateExtra("Close", true, true, null);
            m_explainPanelStateCtrl.SetToUIStateExtra(StatePanelClose, true, true, null);
            m_passEventCtrl.gameObject.SetActive(false);
            // Controllers are created under this object before the component lookups that follow.
            PrefabControllerCreater.CreateAllControllers(gameObject);

            m_friendOrEnemyItemListCtrl = m_friendOrEnemyItemListGameObject.GetComponent<DiplomacyItemListUIController>();
            m_searchItemListCtrl = m_searchItemListGameObject.GetComponent<DiplomacyItemListUIController>();

            // The relation list runs with mode false and reports remove clicks; the search list
            // runs with mode true and reports relationship changes, and each list is subscribed
            // only to the events that fit its mode.
            m_friendOrEnemyItemListCtrl.SetMode(false);
            m_friendOrEnemyItemListCtrl.EventOnRemoveButtonClick += OnDiplomacyItemRenoveButtonClick;
            m_friendOrEnemyItemListCtrl.EventOnGuildDiplomacyItemClick += OnDiplomacyItemClick;

            m_searchItemListCtrl.SetMode(true);
            m_searchItemListCtrl.EventOnRelationShipChanged += OnDiplomacyTypeChanged;
            m_searchItemListCtrl.EventOnGuildDiplomacyItemClick += OnDiplomacyItemClick;

            // Both panel controllers are read from their root objects; their change events are the
            // only route by which sort or search type choices leave this class.
            m_sortFilterUICtrl = m_sortPanelRoot.GetComponent<DiplomacySortFilterUIController>();
            m_searchTypeUICtrl = m_seachTypePanelRoot.GetComponent<DiplomacySearchTypeUIController>();

            m_sortFilterUICtrl.EventOnSortFilterChanged += OnSortFilterChanged;
            m_searchTypeUICtrl.EventOnSearchTypeChanged += OnSearchTypeChanged;
        }

        /// <summary>
        /// Raised when an item in the search list changes relationship; the item is passed on after
        /// an "as" cast, so a non-matching controller arrives as null.
        /// </summary>
        public event Action<DiplomacyState, DiplomacyItemUIController> EventOnDiplomacyTypeChanged;

        public event Action<DiplomacyManagementUITask.SearchType> EventOnSearchTypeChanged;

        public event Action<DiplomacyItemType> EventOnSortFilterChanged;

        public event Action<DiplomacyItemUIController> EventOnDiplomacyItemClick;

        public event Action<DiplomacyItemUIController, bool> EventOnDiplomacyItemRenoveButtonClick;        

        /// <summary>
        /// The same guild id, alliance id and permission flag go to both lists, so they always
        /// share one context. Guild diplomacy selects the Guild background and shows the back
        /// button; personal diplomacy selects Personal and hides it.
        /// </summary>
        public void InitDiplomacyItemListData(uint guildId, uint allianceId, bool hasPromissionDiplomacyUpdate, bool isGuildDiplomacy)
        {
            m_friendOrEnemyItemListCtrl.InitData(guildId, allianceId, hasPromissionDiplomacyUpdate, isGuildDiplomacy);
            m_searchItemListCtrl.InitData(guildId, allianceId, hasPromissionDiplomacyUpdate, isGuildDiplomacy);
            m_diplomacyStateCtrl.SetToUIStateExtra(isGuildDiplomacy ? "Guild" : "Personal", false, true, null);
            UnityUtil.SetGameObjectActive(m_backButton.gameObject, isGuildDiplomacy);
        }

        /// <summary>
        /// isSearch picks the target list; isFriend matters only for an empty relation list. A null
        /// or empty list switches the group to Empty and does not call the list controller, so its
        /// earlier items are left untouched.
        /// </summary>
        public void UpdateGuildDiplomacyItemList(bool isSearch, bool isFriend, List<DiplomacyItemInfo> diplomacyItemList, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (isSearch)
            {
                if (diplomacyItemList == null || diplomacyItemList.Count == 0)                
                    m_searchGroupStateCtrl.SetToUIStateExtra("Empty", false, true, null);
                else
                {
                    m_searchGroupStateCtrl.SetToUIStateExtra("Normal", false, true, null);
                    m_searchItemListCtrl.UpdateGuildDiplomacyItemInfoList(diplomacyItemList, resDict);
                }                
            }
            else
            {
                // Example: isSearch false, isFriend false and an empty list set the group to Empty
                // and the empty image to Enemy.
                if (diplomacyItemList == null || diplomacyItemList.Count == 0)
                {
                    m_friendOrEnemyGroupStateCtrl.SetToUIStateExtra("Empty", false, true, null);
                    m_emptyStateCtrl.SetToUIStateExtra(isFriend ? "Friend" : "Enemy", false, true, null);
                }                    
                else
                {
                    m_friendOrEnemyGroupStateCtrl.SetToUIStateExtra("Normal", false, true, null);
                    m_friendOrEnemyItemListCtrl.UpdateGuildDiplomacyItemInfoList(diplomacyItemList, resDict);
                }                    
            }            
        }          

        /// <summary>
        /// Refreshes one entry from its data record in the list chosen by isSerach.
        /// </summary>
        public void UpdateSigleDiplomacyItem(bool isSerach, DiplomacyItemInfo item, Dictionary<string, UnityEngine.Object> resDic)
        {
            if (isSerach)
                m_searchItemListCtrl.UpdateSigleItemInfo(item, resDic);
            else
                m_friendOrEnemyItemListCtrl.UpdateSigleItemInfo(item, resDic);
        }

        /// <summary>
        /// Overload that refreshes an entry through its existing item controller instead of a data
        /// record.
        /// </summary>
        public void UpdateSigleDiplomacyItem(bool isSerach, DiplomacyItemUIController ctrl, Dictionary<string, UnityEngine.Object> resDic)
        {
            if (isSerach)
                m_searchItemListCtrl.UpdateSignalItemInfoWithCtrl(ctrl, resDic);
            else
                m_friendOrEnemyItemListCtrl.UpdateSignalItemInfoWithCtrl(ctrl, resDic);
        }

        /// <summary>
        /// The three flags are applied independently, so nothing here stops several tabs or none
        /// from appearing selected.
        /// </summary>
        public void SetButtonState(bool isFriend, bool isEnemy, bool isSearch)
        {
            m_friendButtonStateCtrl.SetToUIStateExtra(isFriend ? "Selected" : "UnSelect", false, false, null);
            m_enemyButtonStateCtrl.SetToUIStateExtra(isEnemy ? "Selected" : "UnSelect", false, false, null);
            m_searchButtonStateCtrl.SetToUIStateExtra(isSearch ? "Selected" : "UnSelect", false, false, null);
        }

        public string GetSearchKey()
        {
            return m_serchInputField.text;
        }

        /// <summary>
        /// Replaces the input text, checks the matching toggle, copies its label into the sort
        /// button text and loads the matching placeholder from the string table. For an unlisted
        /// type only the input text changes.
        /// </summary>
        public void ChangeSearchState(DiplomacyManagementUITask.SearchType itemType, string text = null)
        {
            m_serchInputField.text = text;
            switch (itemType)
            {
                case DiplomacyManagementUITask.SearchType.Player:
                    m_searchTypeUICtrl.m_searchPlayerToggle.isOn = true;
                    m_searchTypeText.text = m_searchTypeUICtrl.m_searchPlayerText.text;
                    m_serchInputFieldPlaceholderText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SearchForPlayer);
                    break;
                case DiplomacyManagementUITask.SearchType.GuildCode:
                    m_searchTypeUICtrl.m_searchGuildCodeToggle.isOn = true;
                    m_searchTypeText.text = m_searchTypeUICtrl.m_searchGuildCodeText.text;
                    m_serchInputFieldPlaceholderText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SearchForGuildByCode);
                    break;
                case DiplomacyManagementUITask.SearchType.GuildName:
                    m_searchTypeUICtrl.m_searchGuildNameToggle.isOn = true;
                    m_searchTypeText.text = m_searchTypeUICtrl.m_searchGuildNameText.text;
                    m_serchInputFieldPlaceholderText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SearchForGuildByName);
                    break;
                case DiplomacyManagementUITask.SearchType.Alliance:
                    m_searchTypeUICtrl.m_searchAllianceToggle.isOn = true;
                    m_searchTypeText.text = m_searchTypeUICtrl.m_searchAllianceText.text;
                    m_serchInputFieldPlaceholderText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SearchForAlliance);
                    break;
                default:
                    break;
            }            
        }            

        /// <summary>
        /// Reports the last requested state, not whether the open or close animation has finished.
        /// </summary>
        public bool IsIntroducePanelShow()
        {
            return m_isIntroducePanelShow;
        }

        public bool IsSortFilterPanelShow()
        {
            return m_sortFilterUICtrl.IsSortFilterPanelShow();
        }

        public bool IsSearchTypePanelShow()
        {
            return m_searchTypeUICtrl.IsSearchTypePanelShow();
        }

        /// <summary>
        /// Unity's Toggle raises no change when isOn is set to its current value, so switching it
        /// off first makes the on step a real change even when that type is already selected.
        /// </summary>
        public void SetSearchType(DiplomacyManagementUITask.SearchType itemType)
        {
            switch (itemType)
            {
                case DiplomacyManagementUITask.SearchType.Player:
                    m_searchTypeUICtrl.m_searchPlayerToggle.isOn = false;
                    m_searchTypeUICtrl.m_searchPlayerToggle.isOn = true;
                    break;
                case DiplomacyManagementUITask.SearchType.GuildCode:
                    m_searchTypeUICtrl.m_searchGuildCodeToggle.isOn = false;
                    m_searchTypeUICtrl.m_searchGuildCodeToggle.isOn = true;
                    break;
                case DiplomacyManagementUITask.SearchType.GuildName:
                    m_searchTypeUICtrl.m_searchGuildNameToggle.isOn = false;
                    m_searchTypeUICtrl.m_searchGuildNameToggle.isOn = true;
                    break;
                case DiplomacyManagementUITask.SearchType.Alliance:
                    m_searchTypeUICtrl.m_searchAllianceToggle.isOn = false;
                    m_searchTypeUICtrl.m_searchAllianceToggle.isOn = true;
                    break;
                default:
                    break;
            }            
        }

        /// <summary>
        /// Passes the filter to the sort panel to set all of its filter buttons.
        /// </summary>
        public void SetFilterButtonState(DiplomacyItemType filterType)
        {
            m_sortFilterUICtrl.SetAllFilterButtonState(filterType);
        }

        /// <summary>
        /// Hands the change to the sort panel and returns that panel's result unchanged.
        /// </summary>
        public bool ChangeFilterButtonState(DiplomacyItemType filterType)
        {
            return m_sortFilterUICtrl.SetNewFilterByChangingFilter(filterType);
        }

        public DiplomacyItemType GetFilterType()
        {
            return m_sortFilterUICtrl.GetFilter();
        }

        /// <summary>
        /// Only builds the transition. isShow false always gives Close, whatever isSerach is;
        /// isShow true gives ShowSearch or ShowRelation.
        /// </summary>
        public UIProcess GetDiplomacyPanelUIProcess(bool isShow, bool isSerach, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            UIProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? (isSerach ? "ShowSearch" : "ShowRelation") : "Close", isImmediateComplete, allowToRefreshSameState)
            );
            return process;
        }

        /// <summary>
        /// The flag and the catcher change at once, before the returned process is run.
        /// </summary>
        public UIProcess GetIntroducePanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            m_isIntroducePanelShow = isShow;
            m_passEventCtrl.gameObject.SetActive(isShow);
            UIProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo(m_explainPanelStateCtrl, isShow ? StatePanelOpen : StatePanelClose, isImmediateComplete, allowToRefreshSameState)
                );
            return process;
        }

        /// <summary>
        /// The panel's own process becomes the parent and the sort button state change is added as
        /// its child, so running the returned process covers both.
        /// </summary>
        public UIProcess GetSortFilterPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            m_passEventCtrl.gameObject.SetActive(isShow);
            UIProcess processPanel = m_sortFilterUICtrl.GetSortFilterPanelUIProcess(isShow, isImmediateComplete, allowToRefreshSameState);
            UIProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo(m_sortButtonStateCtrl, isShow ? StatePanelOpen : StatePanelClose, isImmediateComplete, allowToRefreshSameState)
                );
            processPanel.AddChild(process);
            return processPanel;
        }

        /// <summary>
        /// Same pattern as the sort panel: the search type panel process is the parent and the
        /// button state process its child.
        /// </summary>
        public UIProcess GetSearchTypePanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            m_passEventCtrl.gameObject.SetActive(isShow);
            UIProcess processPanel = m_searchTypeUICtrl.GetSearchTypePanelUIProcess(isShow, isImmediateComplete, allowToRefreshSameState);
            UIProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo(m_searchTypeButtonStateCtrl, isShow ? StatePanelOpen : StatePanelClose, isImmediateComplete, allowToRefreshSameState)
                );
            processPanel.AddChild(process);
            return processPanel;
        }

        /// <summary>
        /// Forwards the sort panel's change unchanged; the null check skips the call when nobody is
        /// subscribed.
        /// </summary>
        private void OnSortFilterChanged(DiplomacyItemType type)
        {
            if (EventOnSortFilterChanged != null)
                EventOnSortFilterChanged(type);
        }

        /// <summary>
        /// Forwards the search type panel's change unchanged to this class's subscribers.
        /// </summary>
        private void OnSearchTypeChanged(DiplomacyManagementUITask.SearchType type)
        {
            if (EventOnSearchTypeChanged != null)
                EventOnSearchTypeChanged(type);
        }

        /// <summary>
        /// Only the relation list is subscribed here; the permission flag is passed through as
        /// received.
        /// </summary>
        private void OnDiplomacyItemRenoveButtonClick(UIControllerBase ctrl, bool hasPermission)
        {
            if (EventOnDiplomacyItemRenoveButtonClick != null)
                EventOnDiplomacyItemRenoveButtonClick(ctrl as DiplomacyItemUIController, hasPermission);
        }

        /// <summary>
        /// Only the search list is subscribed here; the type is passed as received and the
        /// controller is cast.
        /// </summary>
        private void OnDiplomacyTypeChanged(DiplomacyState type, UIControllerBase ctrl)
        {
            if (EventOnDiplomacyTypeChanged != null)
                EventOnDiplomacyTypeChanged(type, ctrl as DiplomacyItemUIController);
        }

        /// <summary>
        /// Both lists feed this handler, so subscribers cannot tell from the event which list the
        /// clicked item came from.
        /// </summary>
        private void OnDiplomacyItemClick(UIControllerBase ctrl)
        {
            if (EventOnDiplomacyItemClick != null)
                EventOnDiplomacyItemClick(ctrl as DiplomacyItemUIController);
        }
    }
}
