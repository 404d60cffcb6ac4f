/*
 * Drives the character creation and character details screen: the player picks a name, a faction,
 * a profession and a face, then reviews them in a confirmation panel. Widgets are bound by
 * hierarchy path in the UIDefine region, and pooled face list items are wired to this controller
 * once binding completes. An outside owner pushes data in through setters such as
 * UpdateFaceItemList, SetProfessionToggle and OpenConfirmWin, and reads choices back through
 * GetCharacterName, GetCurrFactionOnId and GetCurrProfessionOnId. Clicks and edits go back out
 * through the three events. Faction and profession enums are cast to int to look up config rows,
 * whose string keys resolve through the default string table.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime.SDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 主干道角色详情
    /// </summary>
    public class CharacterUIController : UIControllerBase
    {
        /// <summary>
        /// Mode names accepted by SwitchMode, which compares by string equality. The disable-button
        /// mode has no case of its own and is only recorded.
        /// </summary>
        public const string UIMODE_CREATECHARACTER = "CreateCharacter";
        public const string UIMODE_CHARACTEREXIST = "CharacterExist";
        public const string UIMODE_BOARDING = "Boarding";
        public const string UIMODE_DISABLEENTERGAMEBUTTON = "DisableEnterButton";

        /// <summary>
        /// Names of states on the root CommonUIStateController, used by SetCreateCharacterMode and
        /// SetShowCharacterMode.
        /// </summary>
        private const string CharacterUIState_ShowFirst = "ShowFirst";
        private const string CharacterUIState_ShowSecond = "ShowSecond";
        /// <summary>
        /// Raised after a face item is clicked and the selection highlight has moved to it.
        /// </summary>
        public event Action<FaceListItemUIController> EventOnFaceItemClick;
        /// <summary>
        /// Raised after every fill request from the face scroll list, including fills that only
        /// logged an error.
        /// </summary>
        public event Action EventOnFaceFilled;
        /// <summary>
        /// Raised with no arguments when the name input finishes editing, so listeners read the
        /// text through GetCharacterName.
        /// </summary>
        public event Action EventOnEditNameEnd;
        /// <summary>
        /// Last mode passed to SwitchMode. It starts null, so the first call always applies.
        /// </summary>
        private string m_currMode;
        /// <summary>
        /// Face resource ids shown in the scroll list, indexed by each scroll item's ItemIndex.
        /// This holds the caller's list itself, not a copy.
        /// </summary>
        private List<int> m_faceItemList;
        /// <summary>
        /// Resource cache passed to each face item when it is filled.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_faceItemResDict;
        #region UIDefine
        [AutoBind("./")]
        private GameObject Root;

        [AutoBind("./CommanderImage")]
        private Image AvatarImage;
        [AutoBind("./EntryGameButton")]
        private ButtonEx EnterGameButton;  //入场Button
        [AutoBind("./EntryGameButton/Text")]
        private Text EnterGameButtonText;  //入场Button上的按钮Text
        [AutoBind("./InputNameGroup")]
        private GameObject CharacterNameRoot;  //过程1左边界面
        [AutoBind("./ForceChoosePanel")]
        private GameObject FactionRoot;  //过程1右边界面
        [AutoBind("./InputNameGroup/InputField")]
        private InputField CharacterNameInput; //名字输入界面
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/NEF")]
        private ToggleEx NEFToggle;  //联邦开关
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/USD")]
        private ToggleEx USDToggle;   //联合开关
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/OE")]
        private ToggleEx OEToggle;   //OE开关
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/RR")]
        private ToggleEx RRToggle;   //RR开关
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/TR")]
        private ToggleEx TRToggle;   //TR开关
        [AutoBind("./ForceChoosePanel/Detail/NameText")]
        private Text FactionNameText;  //阵营名称
        [AutoBind("./ForceChoosePanel/Detail/VoiceButton")]
        private ButtonEx FactionVoiceSwitchButton;  //切换语音
        [AutoBind("./ForceChoosePanel/Detail/InfoButton")]
        private ButtonEx FactionTextSwitchButton;  //打开文本
        [AutoBind("./ForceChoosePanel/Detail/DescButton")]
        private Button FactionWin;  //文本窗口
        [AutoBind("./ForceChoosePanel/Detail/DescButton/Scroll View/Viewport/Content/Text")]
        private Text FactionText;  //阵营文本
        [AutoBind("./InputNameGroup/ChangeButton")]
        private ButtonEx RandNameButton;   //随机名字按钮
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/JobToggles/Scientist")]
        private ToggleEx ScientistProf;   //科学家
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/JobToggles/Engineer")]
        private ToggleEx EngineerProf;  //工程师
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/JobToggles/Soldier")]
        private ToggleEx SoldierProf;   //士官
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/JobToggles/Explorer")]
        private ToggleEx ExplorerProf;  //行者
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/Detail/Scroll View/Viewport/Content/InfoPanel/JobTextGroup/JobBackgroundText/JobNameText")]
        private Text JobNameText;  //行者名称
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/Detail/Scroll View/Viewport/Content/InfoPanel/JobDescText")]
        private Text JobDescText;  //行者描述
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/Detail/Scroll View/Viewport/Content/InfoPanel/JobSpecialtyDescText")]
        private Text JobSpecialtyDescText;  //行者天赋
        [AutoBind("./ConfirmPanel")]
        private GameObject ConfirmWin;  //确认界面
        [AutoBind("./ConfirmPanel/Detail/ForceIconImage")]
        private Image ConfirmFactionIconImage;  //确认界面阵营图标，未用
        [AutoBind("./ConfirmPanel/Detail/JobIconImage")]
        private Image ConfirmProfessionIconImage;   //确认界面行者图标，未用
        [AutoBind("./ConfirmPanel/Detail/NameText")]
        private Text ConfirmNameText;   //名字
        [AutoBind("./ConfirmPanel/Detail/ForceText")]
        private Text ConfirmFactionText;  //阵营名称
        [AutoBind("./ConfirmPanel/Detail/ForceIconImage")]
        private Image ConfirmFactionImg;  //阵营图标
        [AutoBind("./ConfirmPanel/Detail/JobText")]
        private Text ConfirmProfessionText;   //行者名称
        [AutoBind("./ConfirmPanel/Detail/JobIconImage")]
        private Image ConfirmProfessionImg;  //行者图标
        [AutoBind("./ConfirmPanel/Detail/FaceMask/CommanderImage")]
        private Image ConfirmAvatarImg;  //确认界面角色头像
        [AutoBind("./ConfirmPanel/BackButton")]
        private ButtonEx ConfirmCancelButton;  //确认界面返回按钮
        [AutoBind("./ConfirmPanel/EntryGameButton")]
        private ButtonEx ConfirmOKButton;   //确认界面开始游戏Button
        //阵营toggle上的图标
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/NEF/FrameImage/ForceIconImage")]
        private Image NEFImg;
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/USD/FrameImage/ForceIconImage")]
        private Image USDImg;
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/OE/FrameImage/ForceIconImage")]
        private Image OEImg;
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/RR/FrameImage/ForceIconImage")]
        private Image RRImg;
        [AutoBind("./ForceChoosePanel/Detail/ForceToggles/TR/FrameImage/ForceIconImage")]
        private Image TRImg;
        //职业toggle上的图标
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/JobToggles/Scientist/IconImage")]
        private Image ScientistImg;
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/JobToggles/Engineer/IconImage")]
        private Image EngineerImg;
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/JobToggles/Soldier/IconImage")]
        private Image SoldierImg;
        [AutoBind("./CommanderJobInfoAndFacePanel/CommanderInfoPanel/JobToggles/Explorer/IconImage")]
        private Image ExplorerImg;


        /// <summary>
        /// These three fields bind to the same FaceGroup object: one as a GameObject, one as the
        /// looping scroll rect and one as its object pool.
        /// </summary>
        [AutoBind("./CommanderJobInfoAndFacePanel/ChooseFacePanel/FaceGroup")]
        private GameObject FaceChooseRoot;
        [AutoBind("./CommanderJobInfoAndFacePanel/ChooseFacePanel/FaceGroup")]
        public UnityEngine.UI.LoopVerticalScrollRect m_scrollRect;
        [AutoBind("./CommanderJobInfoAndFacePanel/ChooseFacePanel/FaceGroup")]
        public MarchingBytes.EasyObjectPool m_itemObjPool;
        #endregion
        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Runs after the AutoBind fields are assigned, so the bound widgets can be used here.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            GraphicSettingHelper.MarginAdjustHorizontal(transform as RectTransform);

            // The pools must exist before the named pool can be fetched below.
            m_itemObjPool.CreatePools();
            Stack<MarchingBytes.PoolObject> objPool = m_itemObjPool.GetObjectPoolByName("FaceGroupPool");
            // Each pooled face object gets its controllers created, its scroll item initialised,
            // and fill and click handlers attached. Only objects in the pool at this moment are
            // wired here.
            foreach (var item in objPool)
            {
                PrefabControllerCreater.CreateAllControllers(item.gameObject);
                var faceItemCtrl = item.gameObject.GetComponent<FaceListItemUIController>();
                faceItemCtrl.m_scrollItemCtrl.Init(faceItemCtrl.m_scrollItemCtrl, true);
                faceItemCtrl.m_scrollItemCtrl.EventOnUIItemNeedFill += OnFaceItemFill;
                faceItemCtrl.EventOnItemIconClick += OnFaceListItemClick;
            }

            // The TR faction toggle is hidden during iOS review and its component is disabled in
            // every case, while its GameObject stays active.
            TRToggle.gameObject.SetActive(!SDKHelper.IsIosReview);
            TRToggle.enabled = false;

            // The listener is removed before being added, so a second bind cannot attach it twice.
            CharacterNameInput.onEndEdit.RemoveListener(OnEditCharacterNameEnd);
            CharacterNameInput.onEndEdit.AddListener(OnEditCharacterNameEnd);
        }


        public void Update()
        {

        }

        /// <summary>
        /// Records the mode and applies only the input locks: existing-character mode locks the
        /// name field, and boarding mode also disables the enter button. Nothing here undoes an
        /// earlier lock, so switching back to create mode leaves those widgets as they were.
        /// </summary>
        public void SwitchMode(string mode)
        {
            // Repeat calls with the current mode are ignored. For example, after
            // EnableEnterGameButton(false) sets the disable mode, a second SwitchMode to that mode
            // does nothing.
            if (m_currMode == mode)
            {
                return;
            }
            m_currMode = mode;
            switch (m_currMode)
            {
                case UIMODE_CREATECHARACTER:
                    break;
                case UIMODE_CHARACTEREXIST:
                    CharacterNameInput.interactable = false;
                    break;
                case UIMODE_BOARDING:
                    CharacterNameInput.interactable = false;
                    EnterGameButton.enabled = false;
                    break;
                default:
                    break;
            }
        }
        public void SetCharacterName(string playerName)
        {
            CharacterNameInput.text = playerName;
        }
        public string GetCharacterName()
        {
            return CharacterNameInput.text;
        }
        /// <summary>
        /// The edited string is ignored. Listeners are notified without it.
        /// </summary>
        private void OnEditCharacterNameEnd(string name)
        {
            if (this.EventOnEditNameEnd != null)
            {
                this.EventOnEditNameEnd();
            }
        }
        public bool GetSoundEnabled()
        {
            return false;
        }
        public void SetEnableSound(bool enable)
        {
        }

        /// <summary>
        /// Fills the faction description window and the name label from the faction's config row,
        /// using the enum value as the row id.
        /// </summary>
        public void SetFactionText(GrandFaction faction)
        {
            ConfigDataGrandFactionInfo info = ConfigDataLoader.GetConfigDataGrandFactionInfo((int)faction);
            string name = StringTableProvider.GetStringInDefaultStringTable(info.NameStrKey);
            string desc = StringTableProvider.GetStringInDefaultStringTable(info.DescStrKey);
            FactionText.text = desc;
            FactionNameText.text = name;
        }
        /// <summary>
        /// Turns on the toggle for the faction, and does nothing for other values. The toggle names
        /// differ from the enum names: ECD uses USD, RS uses RR and USG uses TR. GetCurrFactionOnId
        /// and OpenConfirmWin use the same pairing.
        /// </summary>
        public void SetFactionIcon(GrandFaction faction)
        {
            switch (faction)
            {

                case GrandFaction.GrandFaction_ECD:
                    USDToggle.isOn = true;
                    break;
                case GrandFaction.GrandFaction_NEF:
                    NEFToggle.isOn = true;
                    break;
                case GrandFaction.GrandFaction_OE:
                    OEToggle.isOn = true;
                    break;
                case GrandFaction.GrandFaction_RS:
                    RRToggle.isOn = true;
                    break;
                case GrandFaction.GrandFaction_USG:
                    TRToggle.isOn = true;
                    break;
            }
        }

        public void OpenFactionTextWin()
        {
            FactionWin.gameObject.SetActive(true);
        }
        public void CloseFactionTextWin()
        {
            FactionWin.gameObject.SetActive(false);
        }
        /// <summary>
        /// Toggles the description window based on activeSelf, the window's own flag, not on
        /// whether a parent is hidden.
        /// </summary>
        public void SwitchFactionTextWin()
        {
            if (FactionWin.gameObject.activeSelf)
            {
                CloseFactionTextWin();
            }
            else
            {
                OpenFactionTextWin();
            }
        }

        /// <summary>
        /// Checks the toggles in a fixed order and returns the first one that is on. When none of
        /// the first four is on, it returns USG, even if the TR toggle itself is off or hidden.
        /// </summary>
        public GrandFaction GetCurrFactionOnId()
        {
            if (USDToggle.isOn)
            {
                return GrandFaction.GrandFaction_ECD;
            }
            else if (NEFToggle.isOn)
            {
                return GrandFaction.GrandFaction_NEF;
            }
            else if (RRToggle.isOn)
            {
                return GrandFaction.GrandFaction_RS;
            }
            else if (OEToggle.isOn)
            {
                return GrandFaction.GrandFaction_OE;
            }
            else
            {
                return GrandFaction.GrandFaction_USG;
            }
        }
        /// <summary>
        /// The same pattern for professions: Engineer, Scientist, then Soldier are checked, and
        /// Explorer is the fallback when none of them is on.
        /// </summary>
        public ProfessionType GetCurrProfessionOnId()
        {
            if (EngineerProf.isOn)
            {
                return ProfessionType.ProfessionType_Engineer;
            }
            else if (ScientistProf.isOn)
            {
                return ProfessionType.ProfessionType_Scientist;
            }
            else if (SoldierProf.isOn)
            {
                return ProfessionType.ProfessionType_Soldier;
            }
            else
            {
                return ProfessionType.ProfessionType_Explorer;
            }
        }
        /// <summary>
        /// Fills the confirmation panel and then shows it. The faction and profession icons are
        /// copied from the sprites already on the choice toggles, so both screens show the same
        /// art. Enum values without a case keep the previous icon.
        /// </summary>
        public void OpenConfirmWin(string name, GrandFaction faction, ProfessionType profession, int resId, Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfirmNameText.text = name;
            switch (faction)
            {
                case GrandFaction.GrandFaction_ECD:
                    ConfirmFactionImg.sprite = USDImg.sprite;
                    break;
                case GrandFaction.GrandFaction_NEF:
                    ConfirmFactionImg.sprite = NEFImg.sprite;
                    break;
                case GrandFaction.GrandFaction_OE:
                    ConfirmFactionImg.sprite = OEImg.sprite;
                    break;
                case GrandFaction.GrandFaction_RS:
                    ConfirmFactionImg.sprite = RRImg.sprite;
                    break;
                case GrandFaction.GrandFaction_USG:
                    ConfirmFactionImg.sprite = TRImg.sprite;
                    break;
            }
            // The faction name is looked up again here rather than read from FactionNameText, so
            // the label follows the faction argument even if the picker shows another one.
            var facInfo = ConfigDataLoader.GetConfigDataGrandFactionInfo((int)faction);
            var facText = StringTableProvider.GetStringInDefaultStringTable(facInfo.NameStrKey);
            ConfirmFactionText.text = facText;
            switch (profession)
            {
                case ProfessionType.ProfessionType_Engineer:
                    ConfirmProfessionImg.sprite = EngineerImg.sprite;
                    break;
                case ProfessionType.ProfessionType_Explorer:
                    ConfirmProfessionImg.sprite = ExplorerImg.sprite;
                    break;
                case ProfessionType.ProfessionType_Scientist:
                    ConfirmProfessionImg.sprite = ScientistImg.sprite;
                    break;
                case ProfessionType.ProfessionType_Soldier:
                    ConfirmProfessionImg.sprite = SoldierImg.sprite;
                    break;
            }
            var proInfo = ConfigDataLoader.GetConfigDataCharProfessionInfo((int)profession);
            var proText = StringTableProvider.GetStringInDefaultStringTable(proInfo.NameStrKey);
            ConfirmProfessionText.text = proText;
            // The avatar path comes from the talker resource row for resId, resolved under the
            // character UI image folder, and the sprite is taken from the supplied cache.
            // SetAvatarRes uses the same lookup for the main portrait.
            var spriteData = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);

            var spriteFullPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", spriteData.ResPath);
            var sprite = CommonUIUtil.GetSpriteFromCache(resDict, spriteFullPath);
            ConfirmAvatarImg.sprite = sprite;
            ConfirmWin.SetActive(true);
        }
        public void CloseConfirmWin()
        {
            ConfirmWin.SetActive(false);
        }
        /// <summary>
        /// Puts the screen into the read-only view of an existing character. It closes both popups,
        /// hides the faction picker and the random-name button, locks the name field, then switches
        /// the root to the second state.
        /// </summary>
        public void SetShowCharacterMode()
        {
            CloseFactionTextWin();
            CloseConfirmWin();
            FactionRoot.SetActive(false);
            RandNameButton.gameObject.SetActive(false);
            CharacterNameInput.interactable = false;
            Root.GetComponent<CommonUIStateController>().SetToUIStateExtra(CharacterUIState_ShowSecond, false, true);
        }

        /// <summary>
        /// Only switches the root state back. The faction panel, the random-name button and the
        /// name field lock set by SetShowCharacterMode stay as they were.
        /// </summary>
        public void SetCreateCharacterMode()
        {
            Root.GetComponent<CommonUIStateController>().SetToUIStateExtra(CharacterUIState_ShowFirst, false, true);
        }

        public void SetAvatarRes(int resId, Dictionary<string, UnityEngine.Object> resDict)
        {
            var spriteData = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);

            var spriteFullPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", spriteData.ResPath);
            var sprite = CommonUIUtil.GetSpriteFromCache(resDict, spriteFullPath);
            AvatarImage.sprite = sprite;
        }

        /// <summary>
        /// Turns on the profession's toggle, then fills the job name, description and specialty
        /// text from that profession's config row. The text is filled even for values that have no
        /// toggle case.
        /// </summary>
        public void SetProfessionToggle(ProfessionType profession)
        {
            switch (profession)
            {
                case ProfessionType.ProfessionType_Engineer:
                    EngineerProf.isOn = true;
                    break;
                case ProfessionType.ProfessionType_Explorer:
                    ExplorerProf.isOn = true;
                    break;
                case ProfessionType.ProfessionType_Scientist:
                    ScientistProf.isOn = true;
                    break;
                case ProfessionType.ProfessionType_Soldier:
                    SoldierProf.isOn = true;
                    break;
            }

            var proInfo = ConfigDataLoader.GetConfigDataCharProfessionInfo((int)profession);
            JobNameText.text = StringTableProvider.GetStringInDefaultStringTable(proInfo.NameStrKey);
            JobDescText.text = StringTableProvider.GetStringInDefaultStringTable(proInfo.DescStrKey);
            JobSpecialtyDescText.text = StringTableProvider.GetStringInDefaultStringTable(proInfo.FeatureStrKey);

        }
        /// <summary>
        /// Sets the enter button and the confirmation OK button together. Disabling also switches
        /// to the disable-button mode, and enabling leaves the mode unchanged.
        /// </summary>
        public void EnableEnterGameButton(bool enable)
        {
            EnterGameButton.enabled = enable;
            ConfirmOKButton.enabled = enable;
            if (!enable)
            {
                SwitchMode(UIMODE_DISABLEENTERGAMEBUTTON);
            }
        }
        public void SetEnterGameButtonText(string btTxt)
        {
            EnterGameButtonText.text = btTxt;
        }

        /// <summary>
        /// Every visible item is set to Unselect before the clicked one is set to Select. If the
        /// order were reversed, the clicked item would be cleared as well.
        /// </summary>
        private void OnFaceListItemClick(UIControllerBase ctrl)
        {
            ClearFaceItemSelectState();
            (ctrl as FaceListItemUIController).m_faceCtrl.SetToUIStateExtra("Select");
            if (EventOnFaceItemClick != null)
            {
                EventOnFaceItemClick(ctrl.GetComponent<FaceListItemUIController>());
            }

        }

        /// <summary>
        /// Called by a scroll item when it needs data for its ItemIndex. For example, with 5 ids an
        /// item at index 4 gets the last id, while an index of 5 or more only logs an error.
        /// </summary>
        public void OnFaceItemFill(UIControllerBase ctrl)
        {
            var controller = ctrl.GetComponent<FaceListItemUIController>();
            Int32 index = controller.m_scrollItemCtrl.ItemIndex;
            // A null list means UpdateFaceItemList has not run yet, so the item is left unfilled.
            if (m_faceItemList != null)
            {
                if (index < this.m_faceItemList.Count)
                {
                    controller.SetFaceInfoToUI(m_faceItemList[index], m_faceItemResDict);
                }
                else
                {
                    Debug.LogError("FaceListItemUIController m_faceItemList Item index out of range!!!");
                }
            }
            else
            {
                Debug.LogError("face lists are all null!!");
            }
            if (EventOnFaceFilled != null)
            {
                EventOnFaceFilled();
            }
        }

        /// <summary>
        /// Replaces the face data and rebuilds the scroll cells. faceList must not be null, because
        /// its Count sets the total cell count, and the cells refill from the new list.
        /// </summary>
        public void UpdateFaceItemList(List<int> faceList, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            this.m_faceItemList = faceList;
            m_faceItemResDict = dynamicResCacheDict;
            m_scrollRect.totalCount = faceList.Count;
            m_scrollRect.RefillCells();
        }

        /// <summary>
        /// Clears the highlight on every object the scroll rect currently holds, through the state
        /// controller on each item's root object.
        /// </summary>
        private void ClearFaceItemSelectState()
        {
            List<GameObject> itemObjList = this.m_scrollRect.GetAllGameObjectListInContext();
            foreach (var item in itemObjList)
            {
                var itemCtrl = item.gameObject.GetComponent<CommonUIStateController>();
                itemCtrl.SetToUIStateExtra("Unselect");
            }
        }

        /// <summary>
        /// Marks the visible item whose m_resId equals resId as Select and all the others as
        /// Unselect. If several items share the id, each of them is selected. Items the scroll rect
        /// does not currently hold are not touched.
        /// </summary>
        public void SetFaceItemSelectState(int resId)
        {
            List<GameObject> itemObjList = this.m_scrollRect.GetAllGameObjectListInContext();
            foreach (var item in itemObjList)
            {
                var itemCtrl = item.gameObject.GetComponent<FaceListItemUIController>();
                if (itemCtrl.m_resId == resId)
                {
                    itemCtrl.m_faceCtrl.SetToUIStateExtra("Select");
                    continue;
                }
                itemCtrl.m_faceCtrl.SetToUIStateExtra("Unselect");
            }
        }
    }

}
