/*
 * Drives the captain detail page: a portrait, basic and detail info, the current ship, two rows of
 * four feat slots, a feat-book learning panel and a wingman panel. OnBindFiledsCompleted builds
 * every child item once, and the SetTo*State methods switch which panels and buttons are shown and
 * enabled. SetCaptainInfo, ShowCaptainFeatInfo, ShowFeatsBookInfo and UpdateWingManPanelInfo fill
 * the widgets from data and a preloaded resource dictionary. Clicks on the child items reach
 * listeners only through the public events. The feat-book list controller is only created on the
 * first SetToLearnFeatState call, so anything that uses it must come after that call.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.PropertiesCalculater;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Owns the widget bindings and the child item controllers for one captain page, and turns
    /// child clicks into captain-level events such as feat id, book index and wingman index.
    /// </summary>
    public class CaptainUIController : UIControllerBase
    {
        /// <summary>
        /// Asset key for the prefab that each of the eight feat slots is instantiated from.
        /// </summary>
        private const string CaptainFeatItemName = "CaptainFeatItem";
        /// <summary>
        /// Asset key for the item-icon prefab used for the ship icon, which is also copied for the
        /// feat-book preview.
        /// </summary>
        private const string CaptainShipIconItemName = "CaptainShipItem";

        /// <summary>
        /// Raised with the feat id of a feat slot the user clicks, unless that slot is already
        /// selected.
        /// </summary>
        public event Action<int> EventOnCaptainFeatItemClick;
        /// <summary>
        /// Raised with the list index that ItemStoreListUIController reports for a clicked feat
        /// book.
        /// </summary>
        public event Action<int> EventOnFeatBookStoreItemClick;
        /// <summary>
        /// Raised with the clicked controller, which is either the ship icon item or this
        /// controller for ShipShowButton.
        /// </summary>
        public event Action<UIControllerBase> EventOnCaptainShipButtonClick;
        /// <summary>
        /// Forwarded from the feat-book list each time it fills an item, so listeners can decorate
        /// each book icon.
        /// </summary>
        public event Action<ILBStoreItemClient, CommonItemIconUIController> EventOnFeatBookStoreItemFilled;
        /// <summary>
        /// Raised with the clicked wingman slot's index in WingManGroup child order, and with that
        /// slot's current button state.
        /// </summary>
        public event Action<int, WingManItemButtonState> EventOnWingManItemClick;

        /// <summary>
        /// Panel for addition feats and new learn results. It is created on first read of
        /// FeatInfoPanelCtrl unless it has been assigned in advance.
        /// </summary>
        public CaptainFeatInfoPanelUIController m_featInfoPanelCtrl;
        public CaptainFeatInfoPanelUIController FeatInfoPanelCtrl
        {
            // On first read, instantiates the feat info prefab under CaptainFeatInfoPanelDummy.
            // The Unity null check also rebuilds the panel if its object was destroyed.
            get
            {
                if (m_featInfoPanelCtrl == null)
                {
                    m_featInfoPanelCtrl = CreateFeatInfoPanel(CaptainFeatInfoPanelDummy.transform);
                }

                return m_featInfoPanelCtrl;
            }
        }

        /// <summary>
        /// Second panel, placed under CaptainPreFeatInfoPanelDummy. It shows initial feats and the
        /// replaced feat in a learn result.
        /// </summary>
        public CaptainFeatInfoPanelUIController m_preFeatInfoPanelCtrl;
        public CaptainFeatInfoPanelUIController PreFeatInfoPanelCtrl
        {
            // Built lazily on first read, in the same way as FeatInfoPanelCtrl but under the
            // second dummy.
            get
            {
                if (m_preFeatInfoPanelCtrl == null)
                {
                    m_preFeatInfoPanelCtrl = CreateFeatInfoPanel(CaptainPreFeatInfoPanelDummy.transform);
                }

                return m_preFeatInfoPanelCtrl;
            }
        }

        /// <summary>
        /// Stays null until SetToLearnFeatState creates it. UpdateItemStoreList and Clear both
        /// depend on that.
        /// </summary>
        public ItemStoreListUIController m_featsBookListUICtrl;

        /// <summary>
        /// Filled in OnBindFiledsCompleted from the children of WingManGroup. Each slot's position
        /// in this list equals its WingManIndex.
        /// </summary>
        public List<CaptainWingManInfoUIController> m_wingManItemCtrlList;

        /// <summary>
        /// Preview icon in the feat-book info panel. It is a copy of the ship icon item and
        /// registers no click.
        /// </summary>
        public CommonItemIconUIController m_featBookInfoBookItemCtrl;

        /// <summary>
        /// Root state controller, which CreateMainWindowProcess drives by state name.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        /// <summary>
        /// The image shows the captain's body sprite. The state controller on the same object plays
        /// "Show" when the selected captain changes.
        /// </summary>
        [AutoBind("./CaptainIcon", AutoBindAttribute.InitState.NotInit, false)]
        public Image CaptainIcon;
        [AutoBind("./CaptainIcon", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CaptainIconStateCtrl;
        [AutoBind("./BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./CaptainShowPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainShowPanel;
        [AutoBind("./CaptainShowPanel/ShipShowButton/ShipInfo/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform CaptainShipIconDummy;
        [AutoBind("./CaptainShowPanel/ShipShowButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipShowButton;
        [AutoBind("./CaptainShowPanel/ShipShowButton/ShipFactionImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipFactionIcon;
        [AutoBind("./CaptainShowPanel/ShipShowButton/ShipInfo/ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipNameText;
        [AutoBind("./CaptainShowPanel/ShipShowButton/ShipInfo/ShipTypeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipTypeText;
        [AutoBind("./CaptainShowPanel/CaptainSkill/TalentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainInitFeatGroup;
        [AutoBind("./CaptainShowPanel/CaptainSkill/SpecialityGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainAdditionFeatGroup;
        [AutoBind("./FeatTipsPanelGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FeatTipsPanelGroupCtrl;
        [AutoBind("./FeatTipsPanelGroup/FeatTipsPanelDummy1", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainFeatInfoPanelDummy;
        [AutoBind("./FeatTipsPanelGroup/FeatTipsPanelDummy2", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainPreFeatInfoPanelDummy;
        [AutoBind("./Buttons", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ButtonPanel;
        [AutoBind("./Buttons/TrainingButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TrainingButton;
        [AutoBind("./Buttons/WingManButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx WingManButton;
        /// <summary>
        /// Bound to the same object as WingManButton. The button's enabled flag controls input and
        /// this controller switches between the "Normal" and "Gray" looks.
        /// </summary>
        [AutoBind("./Buttons/WingManButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController WingManButtonCtrl;
        [AutoBind("./Buttons/RetireButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RetireButton;
        [AutoBind("./Buttons/LearnButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx LearnButton;
        /// <summary>
        /// Same pairing as the wingman button: LearnButton takes input and this controller shows it
        /// enabled or grayed.
        /// </summary>
        [AutoBind("./Buttons/LearnButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController LearnButtonCtrl;
        [AutoBind("./Buttons/ShipStateButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipStateButton;
        /// <summary>
        /// Second binding on the ShipStateButton object, for its visual state.
        /// </summary>
        [AutoBind("./Buttons/ShipStateButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipStateButtonStateCtrl;
        [AutoBind("./BasicStatePanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BasicStatePanel;
        [AutoBind("./BasicStatePanel/CaptainInfo/CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;
        [AutoBind("./BasicStatePanel/CaptainInfo/LvGroup/LvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainLvNumberText;
        [AutoBind("./BasicStatePanel/CaptainInfo/EvaluateNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EvaluateValueText;
        [AutoBind("./BasicStatePanel/CaptainInfo/ProfessorGroup/ProfessorIcon", AutoBindAttribute.InitState.NotInit, false)]
        public Image CaptainProfessionIcon;
        [AutoBind("./BasicStatePanel/CaptainInfo/ProfessorGroup/ProfeserText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainProfessionText;
        [AutoBind("./BasicStatePanel/CaptainInfo/QualityText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainQualityText;
        [AutoBind("./BasicStatePanel/CaptainInfo/StateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainStateText;
        [AutoBind("./BasicStatePanel/CaptainInfo/WingState/IndexText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainWingIndexText;
        /// <summary>
        /// Set on in OnBindFiledsCompleted, so the detail panel starts expanded.
        /// </summary>
        [AutoBind("./BasicStatePanel/BgImage", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle CaptainDetailInfoPanelToggle;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/FactionGroup/FactionIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CaptainFactionIcon;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/FactionGroup/FactionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainFactionText;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/GenderText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainGenderText;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/AgeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainAgeText;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/BirthdayText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainBirthdayText;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/ConstellationText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainConstellationText;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/WeaponValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainWeaponValueText;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/DriveValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainDriveValueText;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/DefenseValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainDefenseValueText;
        [AutoBind("./BasicStatePanel/CaptainDetailPanel/Details/ElectronicValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainElectronicValueText;
        [AutoBind("./LearnFeatsPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController LearnFeatsPanel;
        [AutoBind("./LearnFeatsPanel/FeatsBookStore/ItemStoreListDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FeatsBookStoreListDummy;
        [AutoBind("./LearnFeatsPanel/FeatsBookStore/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button FeatsBookStoreCloseButton;
        /// <summary>
        /// Shown by ShowFeatsBookInfo and closed by HideFeatBookInfo through the "Close" state.
        /// </summary>
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FeatsBookInfoStateCtrl;
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo/BookItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform FeatBookDummy;
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo/NumTextGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatsBookCountText;
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatsBookInfoNameText;
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo/LvTextGroup/LvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatsBookInfoLevelText;
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo/FeatPropretyGroup/BuffForPlayer", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BuffForPlayerGameObject;
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo/FeatPropretyGroup/ScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FeatsBookPropertyItemGroup;
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo/CanLearnOrNot", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FeatsBookLearnStateCtrl;
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo/CanLearnOrNot/LearnButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FeatsBookLearnButton;
        [AutoBind("./LearnFeatsPanel/FeatsBookInfo/CanLearnOrNot/LearnButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FeatsBookLearnBtnStateCtrl;
        
        [AutoBind("./SetWingManPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController WingManPanelCtrl;
        [AutoBind("./SetWingManPanel/WingmanGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject WingManGroup;

        /// <summary>
        /// State names for LearnButtonCtrl and WingManButtonCtrl: enabled buttons use "Normal" and
        /// disabled ones use "Gray".
        /// </summary>
        public const string ButtonState_Enable = "Normal";
        public const string ButtonState_Disable = "Gray";

        /// <summary>
        /// Despite the name, HideFeatBookInfo uses this as the closing state of the feat-book info
        /// panel.
        /// </summary>
        public const string ShipStateNormal = "Close";
        /// <summary>
        /// Also used as the learn-button state when the shown book upgrades a feat the captain
        /// already has.
        /// </summary>
        public const string ShipStateUpgrade = "Upgrade";
        public const string ShipStateMarCurr = "CurrShipMar";
        public const string ShipStateMarNotCurr = "NotCurrShipMar";

        /// <summary>
        /// Written only by ShowFeatsBookInfo: true when the book teaches a new level-1 feat and
        /// false when it upgrades an owned one. Books that are already learned or cannot be learned
        /// leave it unchanged.
        /// </summary>
        private bool m_isLearn = false;
        public bool IsLearn
        {
            get
            {
                return m_isLearn;
            }
        }

        /// <summary>
        /// Ship icon item created in OnBindFiledsCompleted. Both its own click and ShipShowButton
        /// end up in OnShipButtonClick.
        /// </summary>
        private CommonItemIconUIController m_captainShipIconCtrl;

        private SystemDescriptionController m_descriptionCtrl;

        /// <summary>
        /// Four slots each for initial and addition feats. SetCaptainInfo shows only as many slots
        /// as the captain has feats.
        /// </summary>
        private List<CaptainFeatInfoItemUIController> m_initFeatUICtrlList = new List<CaptainFeatInfoItemUIController>();
        private List<CaptainFeatInfoItemUIController> m_additionFeatUICtrlList = new List<CaptainFeatInfoItemUIController>();

        /// <summary>
        /// The click and filled handlers added in SetToLearnFeatState are removed here. The feat,
        /// book-store and wingman click events are cleared, and the other public events are left as they are.
        /// </summary>
        public override void Clear()
        {
            EventOnCaptainFeatItemClick = null;
            EventOnFeatBookStoreItemClick = null;
            EventOnWingManItemClick = null;
            // Unsubscribes from the store list only if SetToLearnFeatState has built it, then
            // clears the list.
            if (m_featsBookListUICtrl != null)
            {
                m_featsBookListUICtrl.EventOnItemClicked -= OnFeatsBookItemClick;
                m_featsBookListUICtrl.EventOnItemFilled -= OnFeatsBookItemFilled;
                m_featsBookListUICtrl.Clear();
            }

            // Each wingman slot is cleared, but the list and its entries are kept.
            if (m_wingManItemCtrlList != null && m_wingManItemCtrlList.Count != 0)
            {
                foreach (var mem in m_wingManItemCtrlList)
                {
                    mem.Clear();
                }
            }
            base.Clear();
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set ahead of the base call, so the flag is already in place when the base completion
            // step runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Every prefab asset below comes from the PrefabResourceContainer on this object,
            // looked up by its key.
            var prefabContainer = gameObject.GetComponent<PrefabResourceContainer>();
            GameObject shipIconItemPrefab = prefabContainer.GetAsset<GameObject>(CaptainShipIconItemName);
            var shipIconItem = GameObject.Instantiate(shipIconItemPrefab);
            // Child controllers are created before the item is parented and before its
            // CommonItemIconUIController is read, so that component is ready to Init.
            PrefabControllerCreater.CreateAllControllers(shipIconItem);
            shipIconItem.transform.SetParent(CaptainShipIconDummy, false);
            m_captainShipIconCtrl = shipIconItem.GetComponent<CommonItemIconUIController>();
            m_captainShipIconCtrl.Init(true);
            // Clicks on the icon and on ShipShowButton go to the same handler, so both raise
            // EventOnCaptainShipButtonClick.
            m_captainShipIconCtrl.RegisterItemClickEvent(OnShipButtonClick);
            SetButtonClickListener("ShipShowButton", OnShipButtonClick);
            // copy show
            var bookShowItem = GameObject.Instantiate(shipIconItem);
            bookShowItem.transform.SetParent(FeatBookDummy, false);
            m_featBookInfoBookItemCtrl = bookShowItem.GetComponent<CommonItemIconUIController>();
            m_featBookInfoBookItemCtrl.Init(false);

            //init captain feat item
            var captainFeatItemPrefab = prefabContainer.GetAsset<GameObject>(CaptainFeatItemName);
            // The Count checks stop a second bind pass from adding more slots. Each row stays at
            // exactly four.
            if (m_initFeatUICtrlList.Count == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    var featItem = GameObject.Instantiate(captainFeatItemPrefab);
                    featItem.transform.SetParent(CaptainInitFeatGroup.transform, false);
                    // Each slot is reset to the local origin of its group after parenting.
                    featItem.transform.localPosition = Vector3.zero;
                    PrefabControllerCreater.CreateAllControllers(featItem);
                    var featCtrl = featItem.GetComponent<CaptainFeatInfoItemUIController>();
                    // All eight slots share OnCaptainFeatItemClick, which tells them apart by
                    // their CaptainFeatId.
                    featCtrl.SetButtonClickListener("ItemButton", OnCaptainFeatItemClick);
                    m_initFeatUICtrlList.Add(featCtrl);
                }
            }
            if (m_additionFeatUICtrlList.Count == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    var featItem = GameObject.Instantiate(captainFeatItemPrefab);
                    featItem.transform.SetParent(CaptainAdditionFeatGroup.transform, false);
                    featItem.transform.localPosition = Vector3.zero;
                    PrefabControllerCreater.CreateAllControllers(featItem);
                    var featCtrl = featItem.GetComponent<CaptainFeatInfoItemUIController>();
                    featCtrl.SetButtonClickListener("ItemButton", OnCaptainFeatItemClick);
                    m_additionFeatUICtrlList.Add(featCtrl);
                }
            }

            // The list is kept if it was already assigned, and the slots found below are appended
            // to it.
            if (m_wingManItemCtrlList == null)
            {
                m_wingManItemCtrlList = new List<CaptainWingManInfoUIController>();
            }
            // The panel is active while its children get their controllers and indices, and is
            // hidden again at the end, so the page opens with it closed.
            WingManPanelCtrl.gameObject.SetActive(true);
            for (int i = 0; i < WingManGroup.transform.childCount; i++)
            {
                GameObject wingManItem = WingManGroup.transform.GetChild(i).gameObject;
                PrefabControllerCreater.CreateAllControllers(wingManItem);
                var wingManItemCtrl = wingManItem.GetComponent<CaptainWingManInfoUIController>();
                wingManItemCtrl.SetButtonClickListener("WingManItemButton", OnWingManItemButtonClick);
                // The child order in WingManGroup sets the index reported by
                // EventOnWingManItemClick, so the first child is slot 0.
                wingManItemCtrl.WingManIndex = i;
                m_wingManItemCtrlList.Add(wingManItemCtrl);
            }
            WingManPanelCtrl.gameObject.SetActive(false);

            // This can be null when no child has the component. SetCurrSystemFuncDescType checks
            // for that.
            m_descriptionCtrl = GetComponentInChildren<SystemDescriptionController>();

            CaptainDetailInfoPanelToggle.isOn = true;

            GraphicSettingHelper.MarginAdjustHorizontal(this.transform as RectTransform);
        }

        public RectTransform GetSecondWingManRect()
        {
            return null;
        }

        /// <summary>
        /// Fills the portrait, info texts, properties, ship and feat slots for one captain. Every
        /// sprite is read from resDict, so the caller must have loaded them. selCapChanged replays
        /// the portrait "Show" state, and a wingmanIdx of 0 or more shows the wingman slot number
        /// in place of the state text.
        /// </summary>
        public void SetCaptainInfo(LBStaticHiredCaptain lbCaptain, Dictionary<string, UnityEngine.Object> resDict, bool selCapChanged = true, int wingmanIdx = -1)
        {
            int resId = lbCaptain.GetResId();
            var npcTalkerInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
            var path = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", npcTalkerInfo.ResPath);
            UnityEngine.Object resObj = null;
            // If the path is missing, the portrait keeps its previous sprite and an error with the
            // path is logged.
            if (resDict.TryGetValue(path, out resObj))
            {
                // If the cached object is not a Sprite, the cast gives null, so the portrait is
                // emptied and an error with the path and stack trace is logged.
                var cacheObj = resObj as Sprite;
                CaptainIcon.sprite = cacheObj;
                if (cacheObj == null)
                {
                    Debug.LogError(string.Format("援护舰长大头像的sprite跟配置值不一致把sprite的名改成@后面的值 = {0} StackTrace = {1}", path, UnityEngine.StackTraceUtility.ExtractStackTrace()));
                }
            }
            else
            {
                Debug.LogError(string.Format("援护舰长大头像资源缺失 = {0} StackTrace = {1}", path, UnityEngine.StackTraceUtility.ExtractStackTrace()));
            }

            if (selCapChanged)
            {
                CaptainIconStateCtrl.SetToUIStateExtra("Show", false, true, null);
            }

            CaptainNameText.text = lbCaptain.GetName();
            CaptainLvNumberText.text = lbCaptain.GetLevel().ToString();
            EvaluateValueText.text = lbCaptain.CalcHiredCaptainScore().ToString();

            var npcCaptainInfo = lbCaptain.GetNpcCaptainInfo();
            // The captain's grand faction sets the detail panel icon and name. The ship panel uses
            // the ship config's faction instead.
            var factionIconResPath = CommonUIUtil.GetForceIconResPathByForceType(npcCaptainInfo.m_staticInfo.m_grandFaction);
            CaptainFactionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, factionIconResPath, true);
            var factionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGrandFactionInfo((int)npcCaptainInfo.m_staticInfo.m_grandFaction);
            CaptainFactionText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(factionInfo.AbbreviateNameStrKey);
            var professionIconPath = NpcUIHelper.GetNpcProfessionIconResPath(lbCaptain.GetProfession());
            CaptainProfessionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, professionIconPath, true);
            CaptainQualityText.text = StringFormatUtil.GetCaptainSubRankStr(lbCaptain.GetSubRank(), true);
            var professionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharProfessionInfo((int)lbCaptain.GetProfession());
            CaptainProfessionText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(professionInfo.NameStrKey);
            CaptainGenderText.text = NpcUIHelper.GetNpcGenderNameString(lbCaptain.GetGender());
            CaptainAgeText.text = lbCaptain.GetAge().ToString();
            CaptainBirthdayText.text = HireCaptainUIHelper.GetCaptainBirthDayString(lbCaptain);
            var constellationInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataConstellationInfo((int)lbCaptain.GetConstellation());
            // When no constellation config is found, the text keeps whatever the previous captain
            // left there.
            if (constellationInfo != null)
            {
                CaptainConstellationText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(constellationInfo.NameStrKey);
            }

            // The index is zero-based but shown one-based. For example, wingmanIdx 0 shows "1",
            // and its parent group replaces CaptainStateText.
            if (wingmanIdx > -1)
            {
                CaptainWingIndexText.text = (wingmanIdx + 1).ToString();
                CaptainWingIndexText.transform.parent.gameObject.SetActive(true);
                CaptainStateText.gameObject.SetActive(false);
            }
            else
            {
                CaptainStateText.gameObject.SetActive(true);
                CaptainWingIndexText.transform.parent.gameObject.SetActive(false);
                CaptainStateText.text = HireCaptainUIHelper.GetNpcCaptainStateString(lbCaptain.GetCaptainState(), wingmanIdx);
            }

            // Each of the four texts is written only when GetPropertiesByIdAdd returns true.
            // Otherwise it keeps its earlier value.
            var property = lbCaptain as IPropertiesProvider;
            float propertyValue;
            if (property.GetPropertiesByIdAdd((int)CaptainPropertyType.CapmPropId_Weapon, out propertyValue))
            {
                CaptainWeaponValueText.text = propertyValue.ToString();
            }
            if (property.GetPropertiesByIdAdd((int)CaptainPropertyType.CapmPropId_Drive, out propertyValue))
            {
                CaptainDriveValueText.text = propertyValue.ToString();
            }
            if (property.GetPropertiesByIdAdd((int)CaptainPropertyType.CapmPropId_Defense, out propertyValue))
            {
                CaptainDefenseValueText.text = propertyValue.ToString();
            }
            if (property.GetPropertiesByIdAdd((int)CaptainPropertyType.CapmPropId_Electronics, out propertyValue))
            {
                CaptainElectronicValueText.text = propertyValue.ToString();
            }

            var shipConfig = lbCaptain.GetCurrShipConfigInfo();
            // The ship icon is filled from the current ship's config as a ship store item type,
            // with images from resDict.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Ship, shipConfig, false, false, m_captainShipIconCtrl, resDict);
            var factionIconPath = CommonUIUtil.GetForceIconResPathByForceType(shipConfig.GrandFaction);
            var factionIconSprite = CommonUIUtil.GetSpriteFromCache(resDict, factionIconPath, true);
            ShipFactionIcon.sprite = factionIconSprite;
            // The ship name comes from the client-side basic context of the captain's current
            // ship, cast with as.
            var clientShipCtx = lbCaptain.GetCurrShip().m_ship.GetLBStaticBasicCtx() as LogicBlockShipCompStaticBasicCtxClient;
            ShipNameText.text = ShipUIHelper.GetShipName(clientShipCtx);
            ShipTypeText.text = StoreItemUIHelper.GetShipTypeName(shipConfig.Type);

            // Fixed at four slots: feat i goes to slot i and unused slots are hidden. For example,
            // two initial feats show slots 0 and 1 and hide slots 2 and 3. Feats past the fourth
            // are not shown.
            for (int i = 0; i < 4; i++)
            {
                if (i < lbCaptain.GetInitFeats().Count)
                {
                    m_initFeatUICtrlList[i].gameObject.SetActive(true);
                    m_initFeatUICtrlList[i].SetCaptainFeatInfo(lbCaptain.GetInitFeats()[i], resDict);
                    // SetIconState(true) marks the initial-feat row and false marks the addition
                    // row, so the same prefab looks different in each row.
                    m_initFeatUICtrlList[i].SetIconState(true);
                }
                else
                {
                    m_initFeatUICtrlList[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < 4; i++)
            {
                if (i < lbCaptain.GetAdditionFeats().Count)
                {
                    m_additionFeatUICtrlList[i].gameObject.SetActive(true);
                    m_additionFeatUICtrlList[i].SetCaptainFeatInfo(lbCaptain.GetAdditionFeats()[i], resDict);
                    m_additionFeatUICtrlList[i].SetIconState(false);
                }
                else
                {
                    m_additionFeatUICtrlList[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Default page: info, buttons and ship panel are shown, while the learn and wingman panels
        /// are hidden. Both the learn and wingman buttons are enabled and drawn "Normal", and any
        /// feat selection or feat tip is cleared.
        /// </summary>
        public void SetToInitState()
        {
            Debug.Log("CaptainUIController -- SetToInitState");
            CaptainIcon.gameObject.SetActive(true);
            BasicStatePanel.gameObject.SetActive(true);
            InitCaptainFeatSelectionState();
            HideCaptainFeatInfoPanel();
            ButtonPanel.gameObject.SetActive(true);
            CaptainShowPanel.gameObject.SetActive(true);
            LearnFeatsPanel.gameObject.SetActive(false);
            LearnButton.enabled = true;
            LearnButtonCtrl.SetToUIStateExtra(ButtonState_Enable, false, true, null);
            WingManPanelCtrl.gameObject.SetActive(false);
            WingManButton.enabled = true;
            WingManButtonCtrl.SetToUIStateExtra(ButtonState_Enable, false, true, null);
        }

        /// <summary>
        /// Training view: only the portrait stays, and the info, button, ship, learn and wingman
        /// panels are hidden. The learn button's visual state is left as it was.
        /// </summary>
        public void SetToTrainingState()
        {
            Debug.Log("CaptainUIController -- SetToTrainingState");
            CaptainIcon.gameObject.SetActive(true);
            BasicStatePanel.gameObject.SetActive(false);
            HideCaptainFeatInfoPanel();
            ButtonPanel.gameObject.SetActive(false);
            CaptainShowPanel.gameObject.SetActive(false);
            LearnFeatsPanel.gameObject.SetActive(false);
            LearnButton.enabled = true;
            WingManPanelCtrl.gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens the learn panel and disables and grays the learn button, while the wingman button
        /// stays enabled. The book detail stays hidden until ShowFeatsBookInfo runs for a chosen
        /// book.
        /// </summary>
        public void SetToLearnFeatState()
        {
            Debug.Log("CaptainUIController -- SetToLearnFeatState");
            CaptainIcon.gameObject.SetActive(true);
            BasicStatePanel.gameObject.SetActive(false);
            InitCaptainFeatSelectionState();
            HideCaptainFeatInfoPanel();
            ButtonPanel.gameObject.SetActive(true);
            CaptainShowPanel.gameObject.SetActive(true);
            // The book list is built only once. Later calls reuse it along with its pool and event
            // subscriptions, and Clear removes those subscriptions.
            if (m_featsBookListUICtrl == null)
            {
                GameObject storeListUIPrefab = this.GetAssetInContainer<GameObject>("ItemStoreListUIPrefab");
                var storeListUIItem = GameObject.Instantiate(storeListUIPrefab);
                storeListUIItem.transform.SetParent(FeatsBookStoreListDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(storeListUIItem);
                m_featsBookListUICtrl = storeListUIItem.GetComponent<ItemStoreListUIController>();
                // Sets up a pool of 21 item slots and hides the store-space, dropdown and
                // item-type toggle regions, which this list does not use.
                m_featsBookListUICtrl.CreateItemListPool(21);
                m_featsBookListUICtrl.ShowStoreSpaceAndDropdownRegion(false, false, false, string.Empty);
                m_featsBookListUICtrl.ShowItemTypeToggleGroup(false, false);
                var itemListSizeDesc = FeatsBookStoreListDummy.GetComponent<ItemStoreListSizeDesc>();
                // The size is taken from an ItemStoreListSizeDesc on the dummy only if that
                // component is present. Otherwise the list keeps its own default sizing.
                if (itemListSizeDesc != null)
                {
                    m_featsBookListUICtrl.InitItemListSize(itemListSizeDesc);
                }
                m_featsBookListUICtrl.EventOnItemClicked += OnFeatsBookItemClick;
                m_featsBookListUICtrl.EventOnItemFilled += OnFeatsBookItemFilled;
            }
            LearnFeatsPanel.gameObject.SetActive(true);
            FeatsBookInfoStateCtrl.gameObject.SetActive(false);
            LearnButton.enabled = false;
            LearnButtonCtrl.SetToUIStateExtra(ButtonState_Disable, false, true, null);
            WingManPanelCtrl.gameObject.SetActive(false);
            WingManButton.enabled = true;
            WingManButtonCtrl.SetToUIStateExtra(ButtonState_Enable, false, true, null);
        }

        /// <summary>
        /// Passes the list straight to the book store controller. SetToLearnFeatState must have run
        /// before this call, because that is where the controller is created.
        /// </summary>
        public void UpdateItemStoreList(List<ILBStoreItemClient> itemList, Dictionary<string, UnityEngine.Object> resDict, int startIndex = 0, int selectedIndex = -1)
        {
            m_featsBookListUICtrl.UpdateItemStoreList(itemList, resDict, startIndex, selectedIndex);
        }

        /// <summary>
        /// Closes any open book info first. An initial feat goes to the second panel with group
        /// state "Three", and an addition feat goes to the first panel with state "One".
        /// </summary>
        public void ShowCaptainFeatInfo(LBNpcCaptainFeats featInfo, bool isInitFeat, Dictionary<string, UnityEngine.Object> resDict)
        {
            HideFeatBookInfo();
            if (isInitFeat)
            {
                FeatTipsPanelGroupCtrl.gameObject.SetActive(true);
                FeatTipsPanelGroupCtrl.SetToUIStateExtra("Three", false, true, null);
                PreFeatInfoPanelCtrl.ShowCaptainFeatInfo(featInfo, isInitFeat, resDict);
                PreFeatInfoPanelCtrl.SetFeatInfoPanelState(CaptainFeatInfoPanelUIController.FeatInfoPanelState.Normal);
            }
            else
            {
                FeatTipsPanelGroupCtrl.gameObject.SetActive(true);
                FeatTipsPanelGroupCtrl.SetToUIStateExtra("One", false, true, null);
                FeatInfoPanelCtrl.ShowCaptainFeatInfo(featInfo, isInitFeat, resDict);
                FeatInfoPanelCtrl.SetFeatInfoPanelState(CaptainFeatInfoPanelUIController.FeatInfoPanelState.Normal);
            }

            // Selection is matched by feat id across both rows, so every slot whose CaptainFeatId
            // equals the shown feat is highlighted and the rest are cleared.
            foreach (var mem in m_initFeatUICtrlList)
            {
                mem.SetSelectState(featInfo.GetFeatsId() == mem.CaptainFeatId);
            }
            foreach (var mem in m_additionFeatUICtrlList)
            {
                mem.SetSelectState(featInfo.GetFeatsId() == mem.CaptainFeatId);
            }
        }

        /// <summary>
        /// Shows what learning a book did. With no preFeat the feat is new, with the same id it was
        /// upgraded, and with a different id the new feat replaced preFeat. Only the addition row
        /// is highlighted, and the initial-feat selection is left alone.
        /// </summary>
        public void ShowCaptainLearnFeatsResult(LBStaticHiredCaptain lbCaptain, LBNpcCaptainFeats newFeat, LBNpcCaptainFeats preFeat, Dictionary<string, UnityEngine.Object> resDict)
        {
            HideFeatBookInfo();
            FeatTipsPanelGroupCtrl.gameObject.SetActive(true);
            // New-feat case: one panel in "New" state with its effect, and the matching addition
            // slot plays the new-feat effect.
            if (preFeat == null)
            {
                FeatTipsPanelGroupCtrl.SetToUIStateExtra("One", false, true, null);
                FeatInfoPanelCtrl.ShowCaptainFeatInfo(newFeat, false, resDict);
                FeatInfoPanelCtrl.SetFeatInfoPanelState(CaptainFeatInfoPanelUIController.FeatInfoPanelState.New);
                FeatInfoPanelCtrl.ShowNewFeatEffect();
                foreach (var mem in m_additionFeatUICtrlList)
                {
                    if (newFeat.GetFeatsId() == mem.CaptainFeatId)
                    {
                        mem.SetSelectState(true);
                        mem.ShowNewFeatEffect();
                    }
                    else
                    {
                        mem.SetSelectState(false);
                    }
                }
            }
            else
            {
                // Same id before and after means a level-up. The panel shows "Upgrade" and the
                // slot plays the upgrade effect.
                if (newFeat.GetFeatsId() == preFeat.GetFeatsId())
                {
                    FeatTipsPanelGroupCtrl.SetToUIStateExtra("One", false, true, null);
                    FeatInfoPanelCtrl.ShowCaptainFeatInfo(newFeat, false, resDict);
                    FeatInfoPanelCtrl.SetFeatInfoPanelState(CaptainFeatInfoPanelUIController.FeatInfoPanelState.Upgrade);
                    foreach (var mem in m_additionFeatUICtrlList)
                    {
                        if (newFeat.GetFeatsId() == mem.CaptainFeatId)
                        {
                            mem.SetSelectState(true);
                            mem.ShowUpgradeEffect();
                        }
                        else
                        {
                            mem.SetSelectState(false);
                        }
                    }
                }
                else
                {
                    // Replacement case: state "Two" shows both panels, the new feat in "New" and
                    // the old one in "Gray" beside it.
                    FeatTipsPanelGroupCtrl.SetToUIStateExtra("Two", false, true, null);
                    FeatInfoPanelCtrl.ShowCaptainFeatInfo(newFeat, false, resDict);
                    FeatInfoPanelCtrl.SetFeatInfoPanelState(CaptainFeatInfoPanelUIController.FeatInfoPanelState.New);
                    FeatInfoPanelCtrl.ShowNewFeatEffect();
                    PreFeatInfoPanelCtrl.ShowCaptainFeatInfo(preFeat, false, resDict);
                    PreFeatInfoPanelCtrl.SetFeatInfoPanelState(CaptainFeatInfoPanelUIController.FeatInfoPanelState.Gray);
                    foreach (var mem in m_additionFeatUICtrlList)
                    {
                        if (newFeat.GetFeatsId() == mem.CaptainFeatId)
                        {
                            mem.SetSelectState(true);
                            mem.ShowNewFeatEffect();
                        }
                        else
                        {
                            mem.SetSelectState(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the whole tips group, so both feat panels go, and clears the selection on all
        /// eight slots.
        /// </summary>
        public void HideCaptainFeatInfoPanel()
        {
            FeatTipsPanelGroupCtrl.gameObject.SetActive(false);
            foreach (var mem in m_initFeatUICtrlList)
            {
                mem.SetSelectState(false);
            }
            foreach (var mem in m_additionFeatUICtrlList)
            {
                mem.SetSelectState(false);
            }
        }

        /// <summary>
        /// Only the button's enabled flag changes here. LearnButtonCtrl's look is not updated.
        /// </summary>
        public void EnableLearnFeatButton(bool enabled)
        {
            LearnButton.enabled = enabled;
        }

        /// <summary>
        /// Fills the book detail from config: name, level, count, icon, property rows and a learn
        /// state worked out from the captain's addition feats. The feat's level entry is found by
        /// the book level. For example, FeatsLevel 3 reads LevelInfoIdList[2].
        /// </summary>
        public void ShowFeatsBookInfo(LBStaticHiredCaptain captain, ILBStoreItemClient featsBookItem, Dictionary<string, UnityEngine.Object> resDict)
        {
            FeatsBookInfoStateCtrl.gameObject.SetActive(true);
            FeatsBookInfoStateCtrl.SetToUIStateExtra("Show", false, true, null);
            var featsBookInfo = featsBookItem.GetConfigInfo<ConfigDataNpcCaptainFeatsBookInfo>();
            FeatsBookInfoNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featsBookInfo.NameStrKey);
            FeatsBookInfoLevelText.text = featsBookInfo.FeatsLevel.ToString();
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(featsBookItem, m_featBookInfoBookItemCtrl, resDict, true);
            FeatsBookCountText.text = featsBookItem.GetItemCount().ToString();

            var featsInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featsBookInfo.FeatsId);
            var featsLevelId = featsInfo.LevelInfoIdList[featsBookInfo.FeatsLevel - 1];
            var featsLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsLevelInfo(featsLevelId);

            // The player-buff marker is shown only for buff-for-player feats. Any feat that is not
            // a ship feat lists the property values of its passive skill's buff.
            UnityUtil.SetGameObjectActive(BuffForPlayerGameObject, featsInfo.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_BuffForPlayer);
            if (featsInfo.FeatsType != NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                var passiveSkillInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(featsLevelInfo.PassiveSkillId);
                // Level 1's id is the default. A PassiveSkillLevel within the list picks its own
                // entry, so with five entries level 2 reads index 1, but level 7 falls back to
                // index 0.
                var passiveSkillLevelId = passiveSkillInfo.LevelInfoIdList[0];
                if (featsLevelInfo.PassiveSkillLevel <= passiveSkillInfo.LevelInfoIdList.Count)
                {
                    passiveSkillLevelId = passiveSkillInfo.LevelInfoIdList[featsLevelInfo.PassiveSkillLevel - 1];
                }
                var passiveSkillLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(passiveSkillLevelId);
                var bufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(passiveSkillLevelInfo.BufId);

                // Rows are reused in order, cloned from child 0 when there are more properties
                // than rows, and any rows left over are hidden. For example, 3 rows and 5
                // properties gives two new clones, and a later book with 2 properties hides rows 2
                // to 4.
                int i = 0;
                for (; i < bufInfo.PropertiesList.Count; i++)
                {
                    if (i < FeatsBookPropertyItemGroup.transform.childCount)
                    {
                        var propertyItem = FeatsBookPropertyItemGroup.transform.GetChild(i).gameObject;
                        propertyItem.SetActive(true);
                        var propName = CommonPropertyUtil.GetPropertyNameById(bufInfo.PropertiesList[i].Id);
                        var propValueStr = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(bufInfo.PropertiesList[i].Id, bufInfo.PropertiesList[i].Value);
                        SetFeatsBookPropertyInfo(propertyItem, propName, propValueStr);
                    }
                    else
                    {
                        // Child 0 is always active at this point because the first pass reused it,
                        // so the clone starts as a visible row.
                        var propertyItemTemplate = FeatsBookPropertyItemGroup.transform.GetChild(0).gameObject;
                        var newPropertyItem = GameObject.Instantiate(propertyItemTemplate);
                        newPropertyItem.transform.SetParent(propertyItemTemplate.transform.parent, false);
                        // Appending the clone raises childCount to i + 1, so each later index past
                        // the old rows also takes this branch and adds one more row.
                        newPropertyItem.transform.SetAsLastSibling();
                        newPropertyItem.SetActive(true);
                        var propName = CommonPropertyUtil.GetPropertyNameById(bufInfo.PropertiesList[i].Id);
                        var propValueStr = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(bufInfo.PropertiesList[i].Id, bufInfo.PropertiesList[i].Value);
                        SetFeatsBookPropertyInfo(newPropertyItem, propName, propValueStr);
                    }
                }
                for (; i < FeatsBookPropertyItemGroup.transform.childCount; i++)
                {
                    var propertyItem = FeatsBookPropertyItemGroup.transform.GetChild(i).gameObject;
                    propertyItem.SetActive(false);
                }
            }
            else
            {
                // Ship feats show their description text in row 0 with an empty value, and every
                // other row is hidden. Row 0 is reactivated here in case an earlier book left it
                // inactive.
                var propertyItem = FeatsBookPropertyItemGroup.transform.GetChild(0).gameObject;
                propertyItem.SetActive(true);
                var descStr = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featsInfo.DescStrKey);
                SetFeatsBookPropertyInfo(propertyItem, descStr, string.Empty);
                for (int i = 1; i < FeatsBookPropertyItemGroup.transform.childCount; i++)
                {
                    var propertyItem1 = FeatsBookPropertyItemGroup.transform.GetChild(i).gameObject;
                    propertyItem1.SetActive(false);
                }
            }

            // Searches only addition feats. A book whose feat is one of the initial feats counts
            // as not owned.
            bool hasFeat = false;
            int featsLvl = 0;
            foreach (var mem in captain.GetAdditionFeats())
            {
                if (mem.GetFeatsId() == featsBookInfo.FeatsId)
                {
                    hasFeat = true;
                    featsLvl = mem.GetLevel();
                    break;
                }
            }
            if (hasFeat)
            {
                // Owning the feat at or above the book's level, for example level 3 against a
                // level-2 book, marks the book learned and grays its icon. A lower owned level
                // offers the upgrade.
                if (featsLvl >= featsBookInfo.FeatsLevel)
                {
                    FeatsBookLearnStateCtrl.SetToUIStateExtra("Learned", false, true, null);
                    m_featBookInfoBookItemCtrl.SetItemIsAvailable(false);
                }
                else
                {
                    FeatsBookLearnStateCtrl.SetToUIStateExtra("CanLearn", false, true, null);
                    FeatsBookLearnBtnStateCtrl.SetToUIStateExtra(ShipStateUpgrade, false, true, null);
                    m_featBookInfoBookItemCtrl.SetItemIsAvailable(true);
                    m_isLearn = false;
                }
            }
            else
            {
                // A feat the captain does not own can only be started with a level-1 book.
                // Higher-level books show "CanNotLearn".
                if (featsBookInfo.FeatsLevel > 1)
                {
                    FeatsBookLearnStateCtrl.SetToUIStateExtra("CanNotLearn", false, true, null);
                    m_featBookInfoBookItemCtrl.SetItemIsAvailable(false);
                }
                else
                {
                    FeatsBookLearnStateCtrl.SetToUIStateExtra("CanLearn", false, true, null);
                    FeatsBookLearnBtnStateCtrl.SetToUIStateExtra("Learn", false, true, null);
                    m_featBookInfoBookItemCtrl.SetItemIsAvailable(true);
                    m_isLearn = true;
                }
            }
        }

        /// <summary>
        /// The row prefab must have children named "PropertyText" and "ValueText" that each carry a
        /// Text component.
        /// </summary>
        private void SetFeatsBookPropertyInfo(GameObject propertyItem, string propName, string propValue)
        {
            var propItemComp = propertyItem.transform.Find("PropertyText").GetComponent<Text>();
            propItemComp.text = propName;

            var propValueComp = propertyItem.transform.Find("ValueText").GetComponent<Text>();
            propValueComp.text = propValue;
        }

        /// <summary>
        /// The info panel only plays its closing state when it is active. endAction is invoked
        /// once the closing state is set, or straight away when the panel is inactive.
        /// </summary>
        public void HideFeatBookInfo(Action endAction = null)
        {
            if (FeatsBookInfoStateCtrl.gameObject.activeSelf)
            {
                FeatsBookInfoStateCtrl.SetToUIStateExtra(ShipStateNormal, false, true, null);
            }
            if (endAction != null)
            {
                endAction();
            }
        }
        


        public void ShowCatpainDetailInfo(bool show)
        {

        }

        /// <summary>
        /// Shows or hides only the basic info panel and leaves the other panels as they are.
        /// </summary>
        public void ShowCaptainBasicInfo(bool show)
        {
            BasicStatePanel.SetActive(show);
        }

        /// <summary>
        /// Same layout as the initial state, plus the wingman panel playing "Show". The wingman
        /// button is disabled and grayed while its panel is open.
        /// </summary>
        public void SetToWingManSettingState()
        {
            Debug.Log("CaptainUIController -- SetToWingManSettingState");
            CaptainIcon.gameObject.SetActive(true);
            BasicStatePanel.gameObject.SetActive(true);
            InitCaptainFeatSelectionState();
            HideCaptainFeatInfoPanel();
            ButtonPanel.gameObject.SetActive(true);
            CaptainShowPanel.gameObject.SetActive(true);
            LearnFeatsPanel.gameObject.SetActive(false);
            LearnButton.enabled = true;
            LearnButtonCtrl.SetToUIStateExtra(ButtonState_Enable, false, true, null);
            WingManPanelCtrl.gameObject.SetActive(true);
            WingManPanelCtrl.SetToUIStateExtra("Show", false, true, null);
            WingManButton.enabled = false;
            WingManButtonCtrl.SetToUIStateExtra(ButtonState_Disable, false, true, null);
        }

        /// <summary>
        /// Fills every slot in order with wingManList[i], or null when the list is shorter. For
        /// example, 4 slots and 2 captains leave slots 2 and 3 empty. A slot is marked current when
        /// its captain is the same reference as currCaptain, and selIndex -1 selects none.
        /// </summary>
        public void UpdateWingManPanelInfo(List<LBStaticHiredCaptain> wingManList, LBStaticHiredCaptain currCaptain, Dictionary<string, UnityEngine.Object> resDict, int selIndex = -1)
        {
            for (int i = 0; i < m_wingManItemCtrlList.Count; i++)
            {
                LBStaticHiredCaptain wingManCaptain = null;
                if (i < wingManList.Count)
                {
                    wingManCaptain = wingManList[i];
                }
                m_wingManItemCtrlList[i].SetCaptainWingManInfo(wingManCaptain, wingManCaptain == currCaptain, (i == selIndex), resDict);
            }
        }

        /// <summary>
        /// Changes only the enabled flag. WingManButtonCtrl keeps its current look.
        /// </summary>
        public void EnableWingManSetButton(bool enabled)
        {
            WingManButton.enabled = enabled;
        }

        /// <summary>
        /// Does nothing when no SystemDescriptionController was found among the children at bind
        /// time.
        /// </summary>
        public void SetCurrSystemFuncDescType(SystemFuncDescType funcDescType)
        {
            if (m_descriptionCtrl != null)
            {
                m_descriptionCtrl.SetCurrSystemFuncDescType(funcDescType);
            }
        }

        /// <summary>
        /// Wraps a state change on the root state controller as a UI process, so callers can order
        /// it with other effects. The mode defaults to parallel.
        /// </summary>
        public UIProcess CreateMainWindowProcess(string stateName, bool immediateComplete, bool allowToRefreshSameState,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var playingEffect = new UIPlayingEffectInfo(m_stateCtrl, stateName, immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, playingEffect);
        }

        /// <summary>
        /// Same wrapping for the learn panel, which plays "PanelOpen" when isShow is true and
        /// "PanelClose" when it is false.
        /// </summary>
        public UIProcess CreateLearnFeatWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var playingEffect = new UIPlayingEffectInfo(LearnFeatsPanel, isShow ? "PanelOpen" : "PanelClose", immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, playingEffect);
        }

        /// <summary>
        /// Clears the highlight on all eight feat slots without touching the tips group.
        /// </summary>
        private void InitCaptainFeatSelectionState()
        {
            foreach (var mem in m_initFeatUICtrlList)
            {
                mem.SetSelectState(false);
            }
            foreach (var mem in m_additionFeatUICtrlList)
            {
                mem.SetSelectState(false);
            }
        }

        /// <summary>
        /// Clicking a slot that is already selected raises nothing, so repeated clicks do not
        /// reopen the same feat.
        /// </summary>
        private void OnCaptainFeatItemClick(UIControllerBase ctrl)
        {
            var captainFeatInfoItemUICtrl = ctrl as CaptainFeatInfoItemUIController;
            if (captainFeatInfoItemUICtrl.IsSelected)
            {
                return;
            }
            if (EventOnCaptainFeatItemClick != null)
            {
                EventOnCaptainFeatItemClick(captainFeatInfoItemUICtrl.CaptainFeatId);
            }
        }

        /// <summary>
        /// Used only by the two lazy panel properties. Controllers are created after parenting and
        /// before the panel component is read.
        /// </summary>
        private CaptainFeatInfoPanelUIController CreateFeatInfoPanel(Transform parent)
        {
            GameObject prefab = this.GetAssetInContainer<GameObject>("FeatInfoPanelPrefab");
            var featInfoItem = GameObject.Instantiate(prefab);
            featInfoItem.transform.SetParent(parent, false);
            PrefabControllerCreater.CreateAllControllers(featInfoItem);
            return featInfoItem.GetComponent<CaptainFeatInfoPanelUIController>();
        }

        private void OnFeatsBookItemClick(int idx)
        {
            if (EventOnFeatBookStoreItemClick != null)
            {
                EventOnFeatBookStoreItemClick(idx);
            }                
        }

        private void OnFeatsBookItemFilled(ILBStoreItemClient item, CommonItemIconUIController ctrl)
        {
            if (EventOnFeatBookStoreItemFilled != null)
            {
                EventOnFeatBookStoreItemFilled(item, ctrl);
            }
        }

        /// <summary>
        /// The index and state come from the CaptainWingManInfoUIController on the clicked object,
        /// and its index was set from the child order during binding.
        /// </summary>
        private void OnWingManItemButtonClick(UIControllerBase ctrl)
        {
            var wingManCtrl = ctrl.gameObject.GetComponent<CaptainWingManInfoUIController>();
            if (EventOnWingManItemClick != null)
            {
                EventOnWingManItemClick(wingManCtrl.WingManIndex, wingManCtrl.WingManState);
            }
        }


        /// <summary>
        /// Forwards the sender as it is, so listeners get either the ship icon item controller or
        /// this controller.
        /// </summary>
        private void OnShipButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCaptainShipButtonClick != null)
            {
                EventOnCaptainShipButtonClick(ctrl);
            }
        }
    }
}
