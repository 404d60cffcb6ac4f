/*
 * Drives a character info panel in Unity. Widgets are bound from child paths by AutoBind, button
 * clicks are forwarded to public events, and setters let a caller fill in the name, level,
 * experience, grade, eight chip slots, three chip schemes and a property list for one scheme.
 * OnBindFiledsCompleted registers the button listeners once binding is done. Callers then push
 * data through InitAllChipSlot, SetChipScheme and UpdateProperties and listen to the events for
 * user actions. The chip slot array and scheme state array are built lazily from bound fields on
 * first access. Property rows are cloned from a template and kept in a pool that only grows;
 * unused rows are hidden rather than destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterBasicInfoPanelUIController : UIControllerBase
    {
        /// <summary>
        /// Scheme state names used both as CommonUIStateController state names and as the values
        /// callers put in the lists for SetChipScheme and UpdateProperties. "Choose" marks the
        /// current scheme and "Lock" marks a locked one; both are compared with == (string value
        /// equality).
        /// </summary>
        public static string ChipSchemeStateNormal = "Normal";
        public static string ChipSchemeStateCurr = "Choose";
        public static string ChipSchemeStateLocked = "Lock";
        /// <summary>
        /// State names for the previous/next scheme buttons: Normal when clickable, Gray when
        /// disabled.
        /// </summary>
        private static string ButtonStateNormal = "Normal";
        private static string ButtonStateGray = "Gray";
        /// <summary>
        /// Implant panel states: Self shows scheme title and navigation, Other is used when
        /// UpdateProperties gets a negative scheme index.
        /// </summary>
        private static string ImplantPanelStateSelf = "Self";
        private static string ImplantPanelStateOther = "Other";

        /// <summary>
        /// AutoInitLocalizedString is assigned before base.OnBindFiledsCompleted runs. Listeners
        /// are registered by field name string, so each name must match a bound ButtonEx field.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // The send-to-chat button starts visible; EnableSendToChatButton is the only place
            // that toggles it.
            this.EnableSendToChatButton(true);

            this.SetButtonClickListener("m_sendToChatButton", this.OnSendToChatButtonClick);
            this.SetButtonClickListener("m_idButton", this.OnIDButtonClick);
            this.SetButtonClickListener("m_switchAccountButton", this.OnReturn2LoginClick);
            this.SetButtonClickListener("m_nextSchemeButton", this.OnNextSchemeButtonClick);
            this.SetButtonClickListener("m_preSchemeButton", this.OnPreSchemeButtonClick);
            this.SetButtonClickListener("m_schemeOneButton", this.OnChipSchemeOneButtonClick);
            this.SetButtonClickListener("m_schemeTwoButton", this.OnChipSchemeTwoButtonClick);
            this.SetButtonClickListener("m_schemeThreeButton", this.OnChipSchemeThreeButtonClick);
        }

        /// <summary>
        /// Array index i maps to m_chipSlot(i+1) and, in InitAllChipSlot, to slot config ID i+1. It
        /// is built once on first access, so it must not be read before the slot fields are bound.
        /// </summary>
        private CharacterChipSlotItemUIController[] ChipSlotItemList
        {
            get
            {
                if (this.m_chipSlotItemList == null)
                {
                    this.m_chipSlotItemList = new CharacterChipSlotItemUIController[]
                    {
                        this.m_chipSlot1,
                        this.m_chipSlot2,
                        this.m_chipSlot3,
                        this.m_chipSlot4,
                        this.m_chipSlot5,
                        this.m_chipSlot6,
                        this.m_chipSlot7,
                        this.m_chipSlot8,
                    };
                }
                return this.m_chipSlotItemList;
            }
        }

        /// <summary>
        /// Fills all eight slots; chipSlotList and chipCanEuipedList must each have at least eight
        /// entries, and a null chipSlotList entry is an empty slot. When the chip function is
        /// closed and ignoreFunctionState is false, no icon or rank background is loaded and every
        /// slot is locked.
        /// </summary>
        public void InitAllChipSlot(List<ConfigDataCharChipInfo> chipSlotList, List<bool> chipCanEuipedList,
            int playerLevel, Dictionary<string, UnityEngine.Object> resDict,
            bool ignoreFunctionState = false, bool showFunctionOpenAnim = false)
        {
            // ignoreFunctionState forces the chip function to count as open.
            bool isPersonalInfoFxnOpen = ignoreFunctionState || FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_Chip);
            for (int i = 0; i < this.ChipSlotItemList.Length; ++i)
            {
                var item = chipSlotList[i];
                UnityEngine.Object itemRes = null;
                Sprite rankBackgroundSprite = null;
                if (item != null && isPersonalInfoFxnOpen)
                {
                    // The icon is looked up in resDict by its full resource path; a missing key
                    // leaves itemRes null, and a non-Sprite asset becomes null at the as Sprite
                    // cast.
                    string itemPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Chip, item);
                    resDict.TryGetValue(itemPath, out itemRes);
                    var rank = item.Rank;
                    // The rank background sprite is found in the asset container under the rank's
                    // string form.
                    rankBackgroundSprite = this.GetAssetInContainer<Sprite>(rank.ToString());
                }
                // A slot stays locked unless the function is open and a config entry exists for
                // it.
                bool isEquipedSlotLocked = true;
                if (isPersonalInfoFxnOpen)
                {
                    // Slot config IDs are 1-based. Example: DependLevel 10 with playerLevel 10
                    // gives unlocked; playerLevel 9 gives locked.
                    ConfigDataCharChipSlotInfo chipSlotInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipSlotInfo(i + 1);
                    if (chipSlotInfo != null)
                    {
                        isEquipedSlotLocked = chipSlotInfo.DependLevel > playerLevel;
                    }
                }
                this.ChipSlotItemList[i].SetChipSlotInfo(i, item, isEquipedSlotLocked, chipCanEuipedList[i], itemRes as Sprite, rankBackgroundSprite);
                // The set effect plays only when the caller asks for it and the slot ended up
                // unlocked.
                if (showFunctionOpenAnim && !isEquipedSlotLocked)
                {
                    this.ChipSlotItemList[i].ShowSetEffect();
                }
                // The recommend flag is queried for any non-null item, whether or not the function
                // is open.
                if (item != null)
                {
                    var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    var lbStoreClient = playerContext.GetLBItemStore() as LogicBlockItemStoreClient;
                    bool flagState = lbStoreClient.HasAnyRecommendStoreItemForCertainItem(StoreItemType.StoreItemType_Chip, item.ID);
                    this.ChipSlotItemList[i].SetRecommendFlagState(flagState);
                }
            }
        }

        /// <summary>
        /// Only the ID button's visibility depends on whether the panel shows the local player.
        /// </summary>
        public void SetIsPlayerSelf(bool isPlayerSelf)
        {
            this.m_idButton.gameObject.SetActive(isPlayerSelf);
        }

        /// <summary>
        /// At most three entries can be given, one per scheme widget; a fourth index would be out
        /// of range. When an entry equals "Choose", the name text shows that scheme. Example:
        /// ["Normal","Choose","Lock"] shows scheme II. If several entries match, the last wins; if
        /// none match, the text is unchanged.
        /// </summary>
        public void SetChipScheme(List<string> schemeStateList)
        {
            for (int i = 0; i < schemeStateList.Count; ++i)
            {
                this.ChipSchemeStateList[i].SetToUIStateExtra(schemeStateList[i], false, true);
                if (schemeStateList[i] == CharacterBasicInfoPanelUIController.ChipSchemeStateCurr)
                {
                    this.m_currSchemeNameText.text = GetChipSchemeString1(i);
                }
            }
        }

        /// <summary>
        /// Shows the empty panel when propList has no entries. Rows are filled in dictionary
        /// enumeration order, and propList[kv.Key] is the same value as kv.Value. A negative
        /// schemeIndex switches to the Other layout and skips the title and buttons; otherwise
        /// stateList must be non-null.
        /// </summary>
        public void UpdateProperties(Dictionary<int, float> propList,int schemeIndex, List<string> stateList)
        {
            this.m_emptyPanelState.SetToUIStateExtra(propList.Count==0?"Show":"Close",false,true);
            int i = 0;
            foreach (var kv in propList)
            {
                this.CreatePropertyAtIndex(CommonPropertyUtil.GetPropertyNameById(kv.Key),
                    CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(kv.Key, propList[kv.Key]),
                    i++);
            }
            // Pooled rows beyond the current count are hidden. Example: 3 properties with 5 pooled
            // rows fill rows 0–2 and hide rows 3–4.
            for (int j = i; j < this.m_propItemList.Count; ++j)
            {
                this.m_propItemList[j].m_gameObject.SetActive(false);
            }


            if(schemeIndex < 0)
            {
                this.m_implantStateCtrl.SetToUIStateExtra(ImplantPanelStateOther);
            }
            else
            {
                this.m_implantStateCtrl.SetToUIStateExtra(ImplantPanelStateSelf);
                this.m_implantTitleTextForSelf.text = this.GetChipSchemeString2(schemeIndex);

                // Previous is clickable for any index above 0. Setting enabled stops clicks, and
                // the state controller changes only the look.
                bool buttonState = schemeIndex > 0;
                this.m_preSchemeButton.enabled = buttonState;
                this.m_preSchemeButtonStateCtrl.SetToUIStateExtra(buttonState ? ButtonStateNormal : ButtonStateGray);
                // Next needs a following scheme that is not locked. Example: stateList
                // ["Normal","Choose","Lock"] with schemeIndex 1 enables previous and grays next,
                // because stateList[2] is "Lock".
                bool buttonState1 = schemeIndex < stateList.Count-1 && stateList[schemeIndex + 1] != ChipSchemeStateLocked;
                this.m_nextSchemeButton.enabled = buttonState1;
                this.m_nextSchemeButtonStateCtrl.SetToUIStateExtra(buttonState1 ? ButtonStateNormal : ButtonStateGray);
            }

        }

        /// <summary>
        /// index must be within 0–7.
        /// </summary>
        public void ShowChipSetEffect(int index)
        {
            this.ChipSlotItemList[index].ShowSetEffect();
        }

        public void SetCharName(string characterName)
        {
            this.m_characterNameText.text = characterName;
        }

        public void SetCharIcon(Sprite icon)
        {
            this.m_characterIconImage.sprite = icon;
        }

        public void SetCharLevel(int level)
        {
            this.m_characterLevelText.text = "Lv." + level;
        }

        public void SetCharExpInfo(uint currExp, uint maxExp)
        {
            m_characterExpValueText.text = string.Format("{0}/{1}", currExp, maxExp);
            // 1f * makes this float division. Example: 30/120 gives a fill of 0.25.
            m_characterExpProgressBar.fillAmount = 1f * currExp / maxExp;
        }

        /// <summary>
        /// The Show state plays the change animation. force: true re-applies the state even when it
        /// is already current, so the animation can replay.
        /// </summary>
        public void SetCharGradeText(int value,bool showChangeAnim =false)
        {
            m_characterGradeText.text = value.ToString();
            m_characterGradeTextStateCtrl.SetToUIStateExtra(showChangeAnim ? "Show" : "Normal", force: true);
        }

        /// <summary>
        /// Shows or hides the scheme selector group and the implant button root together.
        /// </summary>
        public void EnableChipTipAndChipPageBtn(bool enable)
        {
            UnityUtil.SetGameObjectActive(m_chipPageGroup, enable);
            UnityUtil.SetGameObjectActive(m_chipDetailRoot, enable);
        }

        /// <summary>
        /// Adds onClick to each slot's event. Calling again adds it a second time, so the handler
        /// would then run twice per click.
        /// </summary>
        public void RegEventOnChipSlotItemClick(Action<int> onClick)
        {
            foreach (var item in this.ChipSlotItemList)
            {
                item.EventOnChipSlotButtonClick += onClick;
            }
        }

        /// <summary>
        /// Returns null if the slot's transform is not a RectTransform.
        /// </summary>
        public RectTransform GetChipSlotTrans(int index)
        {
            return this.ChipSlotItemList[index].transform as RectTransform;
        }

        /// <summary>
        /// Wraps the panel's Show/Close state change in a UIProcess so it can be sequenced with
        /// other UI processes; by default it runs in parallel mode.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            UIPlayingEffectInfo uiInfo = new UIPlayingEffectInfo(
                    m_panelStateCtrl,
                    isShow ? "Show" : "Close",
                    immediateComplete, allowToRefreshSameState);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, uiInfo);
        }

        /// <summary>
        /// AutoBind paths are relative to this panel's root; "./" binds the root's own state
        /// controller.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_panelStateCtrl;

        #region ChipWidget
        [AutoBind("./SchemeGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_chipPageGroup;

        /// <summary>
        /// The same ImplanttButton object is also bound as m_implanttButton below, so this
        /// GameObject and that ButtonEx share one node.
        /// </summary>
        [AutoBind("./ImplanttButton", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_chipDetailRoot;

        /// <summary>
        /// Backing store for ChipSlotItemList; null until first access.
        /// </summary>
        CharacterChipSlotItemUIController[] m_chipSlotItemList;
        #endregion

        #region CharacterBasicInfo
        [AutoBind("./SendToChatButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_sendToChatButton;
        [AutoBind("./IDButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_idButton;

        [AutoBind("./BasicInfoRoot/NameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_characterNameText;
        [AutoBind("./BasicInfoRoot/LevelText", AutoBindAttribute.InitState.NotInit)]
        public Text m_characterLevelText;
        [AutoBind("./BasicInfoRoot/ExpValueText", AutoBindAttribute.InitState.NotInit)]
        public Text m_characterExpValueText;
        [AutoBind("./BasicInfoRoot/CharacterExpProgressInfo/ExpProgressBar", AutoBindAttribute.InitState.NotInit)]
        public Image m_characterExpProgressBar;
        [AutoBind("./BasicInfoRoot/PlayerIconImage", AutoBindAttribute.InitState.NotInit)]
        public Image m_characterIconImage;
        [AutoBind("./BasicInfoRoot/GradeText", AutoBindAttribute.InitState.NotInit)]
        public Text m_characterGradeText;
        /// <summary>
        /// Same node as m_characterGradeText, bound a second time to reach its state controller.
        /// </summary>
        [AutoBind("./BasicInfoRoot/GradeText", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_characterGradeTextStateCtrl;

        [AutoBind("./ChipSlotRoot/ChipSlot1", AutoBindAttribute.InitState.NotInit)]
        public CharacterChipSlotItemUIController m_chipSlot1;
        [AutoBind("./ChipSlotRoot/ChipSlot2", AutoBindAttribute.InitState.NotInit)]
        public CharacterChipSlotItemUIController m_chipSlot2;
        [AutoBind("./ChipSlotRoot/ChipSlot3", AutoBindAttribute.InitState.NotInit)]
        public CharacterChipSlotItemUIController m_chipSlot3;
        [AutoBind("./ChipSlotRoot/ChipSlot4", AutoBindAttribute.InitState.NotInit)]
        public CharacterChipSlotItemUIController m_chipSlot4;
        [AutoBind("./ChipSlotRoot/ChipSlot5", AutoBindAttribute.InitState.NotInit)]
        public CharacterChipSlotItemUIController m_chipSlot5;
        [AutoBind("./ChipSlotRoot/ChipSlot6", AutoBindAttribute.InitState.NotInit)]
        public CharacterChipSlotItemUIController m_chipSlot6;
        [AutoBind("./ChipSlotRoot/ChipSlot7", AutoBindAttribute.InitState.NotInit)]
        public CharacterChipSlotItemUIController m_chipSlot7;
        [AutoBind("./ChipSlotRoot/ChipSlot8", AutoBindAttribute.InitState.NotInit)]
        public CharacterChipSlotItemUIController m_chipSlot8;

        #endregion

        #region ChipScheme
        [AutoBind("./ImplanttButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_implanttButton;
        [AutoBind("./ImplantGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_implantGroup;

        [AutoBind("./ImplantGroup/Detail", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_implantStateCtrl;
        [AutoBind("./ImplantGroup/Detail/MessageTitle/TitleSelf", AutoBindAttribute.InitState.NotInit)]
        public Text m_implantTitleTextForSelf;
        [AutoBind("./ImplantGroup/Detail/MessageTitle/LButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_preSchemeButton;
        /// <summary>
        /// LButton and RButton are each bound twice, as a button for clicks and as a state
        /// controller for the Normal/Gray look.
        /// </summary>
        [AutoBind("./ImplantGroup/Detail/MessageTitle/LButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_preSchemeButtonStateCtrl;
        [AutoBind("./ImplantGroup/Detail/MessageTitle/RButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_nextSchemeButton;
        [AutoBind("./ImplantGroup/Detail/MessageTitle/RButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_nextSchemeButtonStateCtrl;
        [AutoBind("./ImplantGroup/Detail/MessageGroup/Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit)]
        public Transform m_propItemRoot;
        /// <summary>
        /// Template row cloned by CreatePropertyAtIndex.
        /// </summary>
        [AutoBind("./ImplantGroup/Detail/MessageGroup/Scroll View/Viewport/Content/MessageText", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_propItem;
        [AutoBind("./ImplantGroup/BgBackGroudImage", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_implantBgBack;

        [AutoBind("./ImplantGroup/EmptyPanel", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_emptyPanelState;

        /// <summary>
        /// The three scheme nodes are each bound as both a state controller and a button.
        /// </summary>
        [AutoBind("./SchemeGroup/SchemeOne", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_schemeOneStatectrl;
        [AutoBind("./SchemeGroup/SchemeTwo", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_schemeTwoStatectrl;
        [AutoBind("./SchemeGroup/SchemeThree", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_schemeThreeStatectrl;

        [AutoBind("./SchemeGroup/SchemeOne", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_schemeOneButton;
        [AutoBind("./SchemeGroup/SchemeTwo", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_schemeTwoButton;
        [AutoBind("./SchemeGroup/SchemeThree", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_schemeThreeButton;
        [AutoBind("./SchemeGroup/Text", AutoBindAttribute.InitState.NotInit)]
        public Text m_currSchemeNameText;

        /// <summary>
        /// Pool of property rows; it only grows, and rows past the current count are hidden.
        /// </summary>
        private readonly List<PropItem> m_propItemList = new List<PropItem>();

        /// <summary>
        /// Backing store for ChipSchemeStateList.
        /// </summary>
        private CommonUIStateController[] m_chipSchemeStateList;

        /// <summary>
        /// Raised by the click handlers below; each handler checks for null, so a click with no
        /// subscriber does nothing.
        /// </summary>
        public event System.Action EventOnSendToChatButtonClick;
        public event System.Action EventOnPlayerIDButtonClick;
        public event System.Action<int> EventOnCharChipSchemeButtonClick;

        public event System.Action EventOnPreSchemeButtonClick;
        public event System.Action EventOnNextSchemeButtonClick;

        protected void OnSendToChatButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnSendToChatButtonClick != null)
            {
                this.EventOnSendToChatButtonClick();
            }
        }

        protected void OnIDButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnPlayerIDButtonClick != null)
            {
                this.EventOnPlayerIDButtonClick();
            }
        }
        /// <summary>
        /// Starts the relogin UI task with an empty callback and the login-again prompt mode; if
        /// StartUITask returns null, only an error is logged.
        /// </summary>
        protected void OnReturn2LoginClick(UIControllerBase uCtrl)
        {
            var intent = new ReloginBySessionUIIntent("ReloginUITask", () => { }, "WaitForReloginConfirm");
            intent.TargetMode = "PromptToLoginAgain";
            var uiTask = UIManager.Instance.StartUITask(intent);
            if (uiTask == null)
            {
                Debug.LogError("StartUITask for ReloginUITask fail");
            }
        }

        /// <summary>
        /// Scheme buttons raise 0, 1 and 2, the same order as ChipSchemeStateList.
        /// </summary>
        protected void OnChipSchemeOneButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnCharChipSchemeButtonClick != null)
            {
                EventOnCharChipSchemeButtonClick(0);
            }
        }

        protected void OnChipSchemeTwoButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnCharChipSchemeButtonClick != null)
            {
                EventOnCharChipSchemeButtonClick(1);
            }
        }

        protected void OnChipSchemeThreeButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnCharChipSchemeButtonClick != null)
            {
                EventOnCharChipSchemeButtonClick(2);
            }
        }

        protected void OnPreSchemeButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnPreSchemeButtonClick != null)
            {
                this.EventOnPreSchemeButtonClick();
            }
        }

        protected void OnNextSchemeButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnNextSchemeButtonClick != null)
            {
                this.EventOnNextSchemeButtonClick();
            }
        }
        

        /// <summary>
        /// Grows the pool until the index exists, then fills and shows that row. Example: with 2
        /// pooled rows and index 4, three rows are created. The template must have TitleText and
        /// NumberText children, or Find returns null and GetComponent throws. string.Format with no
        /// arguments returns the type name unchanged.
        /// </summary>
        protected void CreatePropertyAtIndex(string key, string value, int index)
        {
            while (this.m_propItemList.Count <= index)
            {
                PropItem item = new PropItem()
                {
                    m_gameObject = UnityEngine.Object.Instantiate(m_propItem)
                };

                // worldPositionStays false keeps the template's local layout under the content
                // root.
                item.m_gameObject.transform.SetParent(m_propItemRoot, false);
                item.m_gameObject.name = string.Format(typeof(PropItem).Name);
                item.m_title = item.m_gameObject.transform.Find("TitleText").GetComponent<Text>();
                item.m_value = item.m_gameObject.transform.Find("NumberText").GetComponent<Text>();
                this.m_propItemList.Add(item);
            }

            this.m_propItemList[index].m_title.text = key;
            this.m_propItemList[index].m_value.text = value;
            this.m_propItemList[index].m_gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows or hides the send-to-chat button's whole GameObject.
        /// </summary>
        protected void EnableSendToChatButton(bool enable)
        {
            this.m_sendToChatButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Builds the implant title: a localized prefix, fetched once and cached, joined with the
        /// Roman numeral for schemeIndex + 1, so index 0 becomes I. If the table returns an empty
        /// string, it is fetched again on the next call.
        /// </summary>
        private string GetChipSchemeString2(int schemeIndex)
        {
            if (string.IsNullOrEmpty(m_chipSchemeString2))
            {
                m_chipSchemeString2 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChipSchemeString2);
            }

            return StringFormatUtil.GetStringByTwoNounsConcatenation(
                m_chipSchemeString2,
                StringFormatUtil.ConvertIntToRomeNum(schemeIndex + 1));
        }

        /// <summary>
        /// Same as GetChipSchemeString2 but with a different string table entry; it supplies the
        /// current scheme name in SetChipScheme.
        /// </summary>
        private string GetChipSchemeString1(int schemeIndex)
        {
            if (string.IsNullOrEmpty(m_chipSchemeString1))
            {
                m_chipSchemeString1 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChipSchemeString1);
            }

            return StringFormatUtil.GetStringByTwoNounsConcatenation(
                m_chipSchemeString1,
                StringFormatUtil.ConvertIntToRomeNum(schemeIndex + 1));
        }

        private string m_chipSchemeString2;
        private string m_chipSchemeString1;


        /// <summary>
        /// Index order 0–2 matches the scheme button indices and the entries given to
        /// SetChipScheme.
        /// </summary>
        private CommonUIStateController[] ChipSchemeStateList
        {
            get
            {
                if(this.m_chipSchemeStateList == null)
                {
                    this.m_chipSchemeStateList = new CommonUIStateController[]
                    {
                        this.m_schemeOneStatectrl,
                        this.m_schemeTwoStatectrl,
                        this.m_schemeThreeStatectrl
                    };
                }
                return this.m_chipSchemeStateList;
            }
        }

        /// <summary>
        /// Clears each chip slot controller before the base class clears the panel itself.
        /// </summary>
        public override void Clear()
        {
            foreach (var item in this.ChipSlotItemList)
            {
                item.Clear();
            }
            base.Clear();
        }

        #endregion
    }
}
