/*
 * Drives the alliance window's two tabs: one for creating an alliance and one for browsing
 * invitations to join one. OnBindFiledsCompleted wires the tab toggles to SetMode, the name field
 * to CheckNameInput, and the scroll list's object pool to the row setup. From then on, SetMode
 * keeps the toggles, the visible group and the title in step, and reports the mode through
 * EventOnModeChanged. UpdateAllianceList stores the list that rows read by index in ItemFillEvent,
 * which hands each row and its entry to EventOnFillData for filling. SetCost and CheckNameInput
 * only switch visual states, while the caller reads the chosen name and region back through
 * AllianceName and Region.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using MarchingBytes;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceCreateUIController : UIControllerBase
    {
        /// <summary>
        /// SetMode casts these values to int for EventOnModeChanged, so Create is 0 and Join is 1.
        /// Preset shares Create's value, so no comparison or switch can tell the two apart.
        /// </summary>
        public enum Mode
        {
            Create,
            Join,
            // The creation tab asked for by the opener; the task keeps it only while the player
            // may create an alliance, else it opens Join.
            Preset = Create
        }

        [AutoBind("./")]
        public CommonUIStateController m_mainStateController;
        [AutoBind("./BGImages/TitleText")]
        public Text m_title;
        [AutoBind("./BGImages/CloseButton")]
        public ButtonEx m_closeButton;
        [AutoBind("./ToggleGroup/SearchToggle")]
        public ToggleEx m_searchToggle;
        [AutoBind("./ToggleGroup/EstablishToggle")]
        public ToggleEx m_establishToggle;
        [AutoBind("./ToggleGroup/CreateAllianceMaskButton")]
        public ButtonEx m_createAllianceMaskButton;
        [AutoBind("./SearchAndEstablishGroup/SearchGroup")]
        public GameObject m_searchGroup;
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup")]
        public GameObject m_establishGroup;

        /// <summary>
        /// Both fields bind to the same Dropdown object: the Dropdown holds the chosen index, and
        /// the GuildRegionController on that object turns the index into a language type in Region.
        /// </summary>
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/Dropdown")]
        public Dropdown m_guildCountryDropdown;
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/Dropdown")]
        public GuildRegionController m_guildLanguageTypeController;
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/EstablishGroup/EstablishButton")]
        public ButtonEx m_createGuildButton;
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/CompileButton")]
        public ButtonEx m_compileButton;
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/NameGroup/NameInputField")]
        public InputField m_allianceNameInputField;
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/NameGroup")]
        public CommonUIStateController m_allianceNameStateCtrl;
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/EstablishGroup/EstablishButton/CostText")]
        public Text m_costText;
        [AutoBind("./SearchAndEstablishGroup/EstablishGroup/EstablishGroup/EstablishButton/CostText")]
        public CommonUIStateController m_costTextStateCtrl;
        [AutoBind("./SearchAndEstablishGroup/SearchGroup/Scroll View")]
        public EasyObjectPool m_objectPool;
        [AutoBind("./SearchAndEstablishGroup/SearchGroup/Scroll View")]
        public LoopVerticalScrollRect m_scrollRect;
        [AutoBind("./SearchAndEstablishGroup/SearchGroup/NoInvitation")]
        public GameObject m_noInvitation;

        /// <summary>
        /// Holds the last non-empty list given to UpdateAllianceList, and rows index into it. An
        /// empty update leaves it as it was, but the row count is then zero, so no row reads it.
        /// </summary>
        private List<GuildAllianceInviteInfo> m_allianceInfoList;


        /// <summary>
        /// Raised at the end of every SetMode call with the mode as an int, including calls that
        /// come from a toggle listener.
        /// </summary>
        public event Action<int> EventOnModeChanged;
        public event Action<AllianceSimpleItemController, GuildAllianceInviteInfo> EventOnFillData;

        private const string Show = "Show";
        private const string Close = "Close";

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Toggles that turn off are ignored, so only the tab being selected drives SetMode.
            m_establishToggle.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    SetMode(Mode.Create);
                }
            });

            m_searchToggle.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    SetMode(Mode.Join);
                }
            });

            // The name is checked on every keystroke and again when editing ends, so the hint
            // state matches the final text.
            m_allianceNameInputField.onValueChanged.AddListener(CheckNameInput);
            m_allianceNameInputField.onEndEdit.AddListener(CheckNameInput);

            // The handler is attached before CreatePools, so any row the pool creates right away
            // is set up as well.
            m_objectPool.EventOnPoolObjectCreated += EventOnPoolObjectCreated;
            m_objectPool.CreatePools();
        }

        public void UpdateAllianceList(List<GuildAllianceInviteInfo> allianceList, string keyWord = null)
        {
            // Null and empty lists both show the no-invitation placeholder and clear the rows.
            // RefillCells rebuilds the visible rows for the new totalCount.
            if (allianceList == null || allianceList.Count == 0)
            {
                m_noInvitation.gameObject.SetActive(true);
                m_scrollRect.totalCount = 0;
                m_scrollRect.RefillCells();
            }
            else
            {
                // Stores the caller's list itself, not a copy, so ItemFillEvent reads whatever the
                // list holds at the moment a row is filled.
                m_allianceInfoList = allianceList;

                m_noInvitation.gameObject.SetActive(false);
                m_scrollRect.totalCount = allianceList.Count;
                m_scrollRect.RefillCells();
            }
        }

        /// <summary>
        /// For each object the pool reports creating, this builds its controllers and hooks the
        /// row's fill request to ItemFillEvent, so reused rows need no further setup.
        /// </summary>
        private void EventOnPoolObjectCreated(string str, GameObject obj)
        {
            PrefabControllerCreater.CreateAllControllers(obj);
            AllianceSimpleItemController controller = obj.GetComponent<AllianceSimpleItemController>();
            if (controller != null)
            {
                controller.Init();
                controller.RegisterItemNeedFillEvent(ItemFillEvent);
            }
            else
            {
                Debug.LogError("AllianceSimpleItemController GetComponent<AllianceSimpleItemController>() == null");
            }
        }

        private void ItemFillEvent(UIControllerBase ctrl)
        {
            AllianceSimpleItemController controller = ctrl as AllianceSimpleItemController;
            if (controller != null)
            {
                int index = controller.GetItemIndex();
                // The index is checked against the current list. A row whose index is out of
                // range, or one that arrives before any list is stored, is skipped and keeps its
                // old content; for example, with 3 entries, index 5 is skipped.
                if (index >= 0 && m_allianceInfoList != null && index < m_allianceInfoList.Count && EventOnFillData != null)
                {
                    EventOnFillData(controller, m_allianceInfoList[index]);
                }
            }
        }

        /// <summary>
        /// Removes every subscriber to both public events at once. The toggle, input field and pool
        /// hooks added in OnBindFiledsCompleted stay in place.
        /// </summary>
        public void ClearEvents()
        {
            EventOnModeChanged = null;
            EventOnFillData = null;
        }

        public UIPlayingEffectInfo GetMainStateEffectInfo(bool isShow)
        {
            // Show and Close are the state names on the main state controller; the two false flags
            // are passed as they stand.
            return new UIPlayingEffectInfo(m_mainStateController, isShow ? Show : Close, false, false);
        }

        public void SetMode(Mode mode)
        {
            // For Create or Join, one group is shown and the other is hidden.
            m_establishGroup.SetActive(mode == Mode.Create);
            m_searchGroup.SetActive(mode == Mode.Join);

            // The toggle is written only when it differs from the mode, so a call made from a
            // toggle's own listener finds it already set and leaves it alone.
            if (m_establishToggle.isOn != (mode == Mode.Create))
            {
                m_establishToggle.isOn = mode == Mode.Create;
            }

            if (m_searchToggle.isOn != (mode == Mode.Join))
            {
                m_searchToggle.isOn = mode == Mode.Join;
            }

            // Preset has Create's value, so it falls into the Create case.
            switch (mode)
            {
                case Mode.Create:
                    m_title.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CreateAlliance);
                    break;
                case Mode.Join:
                    m_title.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_JoinAlliance);
                    break;
                default:
                    break;
            }

            if (EventOnModeChanged != null)
            {
                EventOnModeChanged((int)mode);
            }
        }

        public void SetDefaultRegion(int index = 0)
        {
            // The selection is set by its position in the dropdown's options; RefreshShownValue
            // then updates the caption to match.
            m_guildCountryDropdown.value = index;
            m_guildCountryDropdown.RefreshShownValue();
        }

        public int Region
        {
            get
            {
                // Turns the selected dropdown index into a language type through the region
                // controller and returns it as an int.
                return (int)m_guildLanguageTypeController.GetLanguageTypeOfIndex(m_guildCountryDropdown.value);
            }
        }

        public void SetCost()
        {
            m_costText.text = NeedCost.ToString();

            // Trade money is read from the player's guild currency only when this runs, so SetCost
            // must be called again to show later balance changes.
            UInt64 money = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild().GetGuildCurrency().m_tradeMoney;
            
            // For example, a cost of 500 with 300 money gives "Red", and 500 or more money gives
            // "Normal".
            bool condition = money >= (ulong)NeedCost;
            m_costTextStateCtrl.SetToUIStateExtra(condition ? "Normal" : "Red", false, true, null);
        }

        private void CheckNameInput(string str)
        {
            string content;
            // Validates the name with sensitive-word checking, the alliance-name input type and
            // the guild name regex, plus a custom rule that the entered text must not start with a
            // space. Each kind of failure picks its own hint state on the name group.
            switch (InputStringValidCheckHelper.CheckInputStringValid(str, 0,
                InputStringCheckFlag.CheckSensitiveWord,
                out content, ConfigData.InputType.InputType_AllianceName,
                GuildBase.NameRegex, s => str[0] != ' '))
            {
                case InputStringCheckResult.Empty:
                    m_allianceNameStateCtrl.SetToUIStateExtra("Normal", false, true, null);
                    break;
                case InputStringCheckResult.SensitiveWord:
                    m_allianceNameStateCtrl.SetToUIStateExtra("Hint05", false, true, null);
                    break;
                case InputStringCheckResult.CharacterIllegal:
                case InputStringCheckResult.InValidRegex:
                    m_allianceNameStateCtrl.SetToUIStateExtra("Hint02", false, true, null);
                    break;
                // A leading space in the name fails the custom rule and lands here.
                case InputStringCheckResult.CustomFunctionCheckFail:
                    m_allianceNameStateCtrl.SetToUIStateExtra("Hint04", false, true, null);
                    break;
                default:
                    m_allianceNameStateCtrl.SetToUIStateExtra("Normal", false, true, null);
                    break;
            }
        }


        public string AllianceName
        {
            get
            {
                return m_allianceNameInputField.text;
            }
        }


        /// <summary>
        /// Read from the configuration on each access, so SetCost always shows the currently
        /// configured cost.
        /// </summary>
        private static int NeedCost
        {
            get
            {
                return ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_AllianceCreateGuildTradeMoneyCost)
                            .Value;
            }
        }
    }
}
