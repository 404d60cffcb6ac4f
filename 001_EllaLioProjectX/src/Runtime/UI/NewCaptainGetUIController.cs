/*
 * Fills a screen for a newly hired captain: portrait, faction, personal details, four property
 * values, initial feats and up to three hangar ships. OnBindFiledsCompleted must run first. It
 * wires every child of the feats group as a feat slot, creates one shared ship info popup and
 * creates one ship list item under each of the three class dummies. ShowNewCaptainInfo then fills
 * these from the captain and a resource dictionary, rebuilds the feat animation process and stores
 * the ship list and resources that later ship clicks read. Feat details and ship details are
 * alternatives: opening either one hides the other and updates both shown flags.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.PropertiesCalculater;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NewCaptainGetUIController : UIControllerBase
    {
        /// <summary>
        /// Feat slots come from whatever children the feats group has in the prefab, and each is
        /// tagged with its child index. base.OnBindFiledsCompleted runs only after all child
        /// controllers exist, and the margin adjust comes last.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            for (int i = 0; i < this.CaptainFeatsGroup.transform.childCount; i++)
            {
                GameObject featsItemObj = this.CaptainFeatsGroup.transform.GetChild(i).gameObject;
                PrefabControllerCreater.CreateAllControllers(featsItemObj);
                NewGetCaptainFeatsItemUIController featsItemCtrl = featsItemObj.GetComponent<NewGetCaptainFeatsItemUIController>();
                // ItemIndex is what OnFeatsItemClick passes to EventOnCaptainFeatsItemClick, so
                // the third child reports 2.
                featsItemCtrl.ItemIndex = i;
                featsItemCtrl.SetButtonClickListener("ItemButton", new Action<UIControllerBase>(this.OnFeatsItemClick));
                this.m_featsCtrlList.Add(featsItemCtrl);
            }
            // The single ship info popup starts under the first class's info dummy;
            // OnShipItemClickStart later reparents it under whichever ship item was clicked.
            GameObject itemSimpleInfoAsset = base.GetAssetInContainer<GameObject>(m_ItemSimpleInfoName);
            GameObject itemSimpleInfoObj = UnityEngine.Object.Instantiate<GameObject>(itemSimpleInfoAsset);
            PrefabControllerCreater.CreateAllControllers(itemSimpleInfoObj);
            itemSimpleInfoObj.transform.SetParent(this.HangarShipItemInfoClass1.transform, false);
            this.m_ItemSimpleInfo = itemSimpleInfoObj.GetComponent<ItemSimpleInfoUIController>();
            // A capacity of 3 matches the three CreateShipPrefab calls below.
            if (this.m_shipItemCtrArray == null)
            {
                this.m_shipItemCtrArray = new List<HangarShipListItemUIController>(3);
            }
            // Order matters: items are appended, so index 0 is class 1, index 1 is class 2 and
            // index 2 is class 3, and ShowHangarShipInfo fills them by the captain's ship list
            // index.
            CreateShipPrefab(this.HangarShipItemClass1);
            CreateShipPrefab(this.HangarShipItemClass2);
            CreateShipPrefab(this.HangarShipItemClass3);
            base.OnBindFiledsCompleted();
            GraphicSettingHelper.MarginAdjustHorizontal(this.m_marginTransform);
        }

        /// <summary>
        /// Empties both controller lists and drops all event subscribers. The controller objects
        /// are not destroyed here, and only OnBindFiledsCompleted adds to these lists again.
        /// </summary>
        public override void Clear()
        {
            this.m_featsCtrlList.Clear();
            this.EventOnCaptainFeatsItemClick = null;
            this.m_shipItemCtrArray.Clear();
            base.Clear();
        }

        /// <summary>
        /// Sprites are read from resDict by path rather than loaded here. Config rows are looked up
        /// by the captain's ids and shown through their NameStrKey in the default string table.
        /// </summary>
        public void ShowNewCaptainInfo(LBStaticHiredCaptain newCaptain, Dictionary<string, UnityEngine.Object> resDict)
        {
            int resId = newCaptain.GetResId();
            ConfigDataNpcTalkerResInfo configDataNpcTalkerResInfo = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
            // The portrait path joins the fixed character image folder with the ResPath of the
            // talker resource config found by the captain's res id.
            string spriteFromCache = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", configDataNpcTalkerResInfo.ResPath);
            this.CaptainImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, spriteFromCache, true);
            this.CaptainNameText.text = newCaptain.GetName();
            NpcCaptainInfo npcCaptainInfo = newCaptain.GetNpcCaptainInfo();
            string forceIconResPathByForceType = CommonUIUtil.GetForceIconResPathByForceType(npcCaptainInfo.m_staticInfo.m_grandFaction);
            this.CaptainFactionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, forceIconResPathByForceType, true);
            // The faction enum is cast to int to find the faction config; its NameStrKey then
            // gives the localized name.
            ConfigDataGrandFactionInfo configDataGrandFactionInfo = ConfigDataLoader.GetConfigDataGrandFactionInfo((int)npcCaptainInfo.m_staticInfo.m_grandFaction);
            this.CaptainFactionText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataGrandFactionInfo.NameStrKey);
            this.CaptainSubRankText.text = StringFormatUtil.GetCaptainSubRankStr(newCaptain.GetSubRank(), true);
            Text captainAgeText = this.CaptainAgeText;
            int age = newCaptain.GetAge();
            captainAgeText.text = age.ToString();
            ConfigDataCharProfessionInfo configDataCharProfessionInfo = ConfigDataLoader.GetConfigDataCharProfessionInfo((int)newCaptain.GetProfession());
            this.CaptainProfessionText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataCharProfessionInfo.NameStrKey);
            this.CaptainBirthdayText.text = HireCaptainUIHelper.GetCaptainBirthDayString(newCaptain);
            this.CaptainGenderText.text = NpcUIHelper.GetNpcGenderNameString(newCaptain.GetGender());
            ConfigDataConstellationInfo configDataConstellationInfo = ConfigDataLoader.GetConfigDataConstellationInfo((int)newCaptain.GetConstellation());
            // A missing constellation config leaves the constellation text as it was.
            if (configDataConstellationInfo != null)
            {
                this.CaptainConstellationText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataConstellationInfo.NameStrKey);
            }
            // Each property is fetched by numeric id through IPropertiesProvider. When
            // GetPropertiesByIdAdd returns false, the matching text is not updated. Values are
            // shown with float.ToString, so 12f prints as 12 and 12.5f as 12.5.
            IPropertiesProvider propertiesProvider = newCaptain;
            float weaponValue;
            if (propertiesProvider.GetPropertiesByIdAdd(142, out weaponValue, null))
            {
                this.PropertyWeaponValueText.text = weaponValue.ToString();
            }
            float drivingValue;
            if (propertiesProvider.GetPropertiesByIdAdd(144, out drivingValue, null))
            {
                this.PropertyDrivingValueText.text = drivingValue.ToString();
            }
            float defenseValue;
            if (propertiesProvider.GetPropertiesByIdAdd(143, out defenseValue, null))
            {
                this.PropertyDefenseValueText.text = defenseValue.ToString();
            }
            float electronValue;
            if (propertiesProvider.GetPropertiesByIdAdd(145, out electronValue, null))
            {
                this.PropertyElectronValueText.text = electronValue.ToString();
            }
            //显隐
            this.m_featProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
            // Slots past the captain's feat count are hidden; slots within it are filled and set
            // active, so a slot hidden by an earlier captain with fewer feats shows again.
            for (int i = 0; i < this.m_featsCtrlList.Count; i++)
            {
                // GetInitFeats is called for each slot. With 5 slots and 3 feats, slots 0 to 2 get
                // feat data and add a show process, and slots 3 and 4 are hidden.
                if (i < newCaptain.GetInitFeats().Count)
                {
                    LBNpcCaptainFeats lbnpcCaptainFeats = newCaptain.GetInitFeats()[i];
                    this.m_featsCtrlList[i].gameObject.SetActive(true);
                    this.m_featsCtrlList[i].SetCaptainFeatsItemInfo(lbnpcCaptainFeats, resDict);
                    // Feat processes become parallel children of m_featProcess. Nothing here
                    // starts it; GetFeatUIProcess hands it out.
                    this.m_featProcess.AddChild(this.m_featsCtrlList[i].CreateFeatItemProcess(true, false, true, UIProcess.ProcessExecMode.Parallel));
                }
                else
                {
                    this.m_featsCtrlList[i].gameObject.SetActive(false);
                }
            }
            // A feat detail panel left open from an earlier show is hidden.
            if (this.m_featInfoPanelCtrl != null)
            {
                this.m_featInfoPanelCtrl.gameObject.SetActive(false);
            }
            // Runs last and stores resDict and the ship list that ship clicks read.
            ShowHangarShipInfo(newCaptain, resDict);
        }

        /// <summary>
        /// The detail panel is created on the first call and reused after that. Each call reparents
        /// it under the dummy point for idx, keeping its local offsets, then fills it and hides the
        /// ship popup so that only one detail view is flagged open.
        /// </summary>
        public void ShowCaptainFeatsInfo(LBNpcCaptainFeats featsInfo, int idx, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_isShowFeatPanel = true;
            if (this.m_featInfoPanelCtrl == null)
            {
                GameObject assetInContainer = base.GetAssetInContainer<GameObject>("FeatsInfoPanel");
                GameObject featInfoPanelObj = UnityEngine.Object.Instantiate<GameObject>(assetInContainer);
                PrefabControllerCreater.CreateAllControllers(featInfoPanelObj);
                this.m_featInfoPanelCtrl = featInfoPanelObj.GetComponent<CaptainFeatInfoPanelUIController>();
            }
            this.m_featInfoPanelCtrl.gameObject.SetActive(true);
            Transform featsInfoPanelDummyPoint = this.GetFeatsInfoPanelDummyPoint(idx);
            this.m_featInfoPanelCtrl.transform.SetParent(featsInfoPanelDummyPoint, false);
            this.m_featInfoPanelCtrl.ShowCaptainFeatInfo(featsInfo, true, resDict);
            HideShipItemInfo();
        }

        /// <summary>
        /// Clears the flag even when the panel was never created; the null check covers that case.
        /// </summary>
        public void HideCaptainFeatsInfo()
        {
            this.m_isShowFeatPanel = false;
            if (this.m_featInfoPanelCtrl != null)
            {
                this.m_featInfoPanelCtrl.gameObject.SetActive(false);
            }
        }

        public bool IsCaptainFeatPanelShow()
        {
            return this.m_isShowFeatPanel;
        }

        /// <summary>
        /// Returns the child of the dummy group at idx, or null when idx is at or past its child
        /// count; with 4 dummies, idx 4 gives null.
        /// </summary>
        public Transform GetFeatsInfoPanelDummyPoint(int idx)
        {
            if (idx >= FeatsInfoDummyGroup.transform.childCount)
            {
                return null;
            }
            return FeatsInfoDummyGroup.transform.GetChild(idx);
        }

        /// <summary>
        /// Builds, but does not start, a process that plays the Show or Close state of the root
        /// state controller. immediateComplete and allowToRefreshSameState are passed through
        /// unchanged.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            UIPlayingEffectInfo uiplayingEffectInfo = new UIPlayingEffectInfo(this.m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
            UIProcess result = UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo[]
            {
                uiplayingEffectInfo
            });
            return result;
        }

        /// <summary>
        /// Returns the process built by the latest ShowNewCaptainInfo, or null if none has run yet.
        /// </summary>
        public UIProcess GetFeatUIProcess()
        {
            return this.m_featProcess;
        }

        protected void OnFeatsItemClick(UIControllerBase ctrl)
        {
            // Copying the event into a local means the null check and the call use the same
            // delegate. Clicks from other controller types are ignored.
            Action<int> eventOnCaptainFeatsItemClick = this.EventOnCaptainFeatsItemClick;
            NewGetCaptainFeatsItemUIController x = ctrl as NewGetCaptainFeatsItemUIController;
            if (eventOnCaptainFeatsItemClick != null && x != null)
            {
                eventOnCaptainFeatsItemClick(x.ItemIndex);
            }
        }

        /// <summary>
        /// Raised with the clicked feat slot's index; Clear removes all handlers.
        /// </summary>
        public event Action<int> EventOnCaptainFeatsItemClick;

        /// <summary>
        /// Each call instantiates the ship list item asset, parents it under parentObj without
        /// changing its local layout and appends its controller, so the call order sets the ship
        /// indices.
        /// </summary>
        private void CreateShipPrefab(GameObject parentObj)
        {
            GameObject assetInContainer = GetAssetInContainer<GameObject>(m_hangarShipListItemName);
            GameObject shipItemObj = UnityEngine.Object.Instantiate(assetInContainer);
            PrefabControllerCreater.CreateAllControllers(shipItemObj);
            shipItemObj.transform.SetParent(parentObj.transform, false);
            HangarShipListItemUIController shipItemCtrl = shipItemObj.GetComponent<HangarShipListItemUIController>();
            shipItemCtrl.SetButtonClickListener("ButtonItem", OnShipItemClickStart);
            m_shipItemCtrArray.Add(shipItemCtrl);
        }

        /// <summary>
        /// Ship i fills m_shipItemCtrArray[i] and gets index i, which OnShipItemClickStart uses to
        /// find both the item and its ShipInfo. Items past the list's count are left as they were.
        /// </summary>
        private void ShowHangarShipInfo(LBStaticHiredCaptain newCaptain, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_resDict = resDict;
            m_captionShipList = newCaptain.GetShipList();
            for (int i = 0; i < m_captionShipList.Count; i++)
            {
                LBStaticHiredCaptain.ShipInfo shipInfo = m_captionShipList[i];
                m_shipItemCtrArray[i].SetCaptainShipListItemInfo(shipInfo, resDict, 0, false);
                m_shipItemCtrArray[i].SetItemIndex(i);
            }
        }

        /// <summary>
        /// Moves the shared popup under the clicked item and fills it from the stored ship list and
        /// resources. It then offsets the popup 100 units left in the item's local space and hides
        /// any feat panel.
        /// </summary>
        private void OnShipItemClickStart(UIControllerBase ctr)
        {
            m_isShowShipSimpleInfo = true;
            int itemIndex = ((HangarShipListItemUIController)ctr).GetItemIndex();
            m_ItemSimpleInfo.gameObject.transform.SetParent(m_shipItemCtrArray[itemIndex].transform, false);
            m_ItemSimpleInfo.UpateShipInfo(m_captionShipList[itemIndex], m_resDict, true);
            m_ItemSimpleInfo.transform.localPosition = new Vector3(-100f, 0f, 0f);
            HideCaptainFeatsInfo();
        }

        /// <summary>
        /// Hides the shared popup. m_ItemSimpleInfo is set in OnBindFiledsCompleted, so this needs
        /// that method to have run.
        /// </summary>
        public void HideShipItemInfo()
        {
            m_isShowShipSimpleInfo = false;
            m_ItemSimpleInfo.gameObject.SetActive(false);
        }

        public bool IsShipitemPanelShow()
        {
            return m_isShowShipSimpleInfo;
        }

        /// <summary>
        /// Bound fields are found by their path relative to this object. OnBindFiledsCompleted
        /// reads them, so they must be set before it runs.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./ButtonBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;

        [AutoBind("./CaptainImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CaptainImage;

        [AutoBind("./NameRoot/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;

        /// <summary>
        /// new hides a base-class member of the same name; this field is the one passed to the
        /// horizontal margin adjust.
        /// </summary>
        [AutoBind("./Margin", AutoBindAttribute.InitState.NotInit, false)]
        private new RectTransform m_marginTransform;

        [AutoBind("./Margin/CaptainInfoRoot/FactionGroup/Image", AutoBindAttribute.InitState.NotInit, false)]
        public Image CaptainFactionIcon;

        [AutoBind("./Margin/CaptainInfoRoot/FactionGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainFactionText;

        [AutoBind("./Margin/CaptainInfoRoot/AgeGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainAgeText;

        [AutoBind("./Margin/CaptainInfoRoot/QualityGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainSubRankText;

        [AutoBind("./Margin/CaptainInfoRoot/ProfessionGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainProfessionText;

        [AutoBind("./Margin/CaptainInfoRoot/BirthdayGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainBirthdayText;

        [AutoBind("./Margin/CaptainInfoRoot/SexGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainGenderText;

        [AutoBind("./Margin/CaptainInfoRoot/ConstellationGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainConstellationText;

        [AutoBind("./Margin/PropertyRoot/PropertyGroup/Weapon/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PropertyWeaponValueText;

        [AutoBind("./Margin/PropertyRoot/PropertyGroup/Driving/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PropertyDrivingValueText;

        [AutoBind("./Margin/PropertyRoot/PropertyGroup/Defense/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PropertyDefenseValueText;

        [AutoBind("./Margin/PropertyRoot/PropertyGroup/Electron/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PropertyElectronValueText;

        [AutoBind("./Margin/FeatsRoot/FeatsGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainFeatsGroup;

        /// <summary>
        /// Children of this group are indexed like the feat slots and serve as anchors for the feat
        /// detail panel.
        /// </summary>
        [AutoBind("./DummyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FeatsInfoDummyGroup;


        /// <summary>
        /// Each class has a dummy for its ship item; at bind time only Class01's info dummy
        /// receives the popup.
        /// </summary>
        [AutoBind("./Margin/ShipRoot/ShipGroup/Class01/HangarShipListItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HangarShipItemClass1;

        [AutoBind("./Margin/ShipRoot/ShipGroup/Class01/ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HangarShipItemInfoClass1;

        [AutoBind("./Margin/ShipRoot/ShipGroup/Class02/HangarShipListItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HangarShipItemClass2;

        [AutoBind("./Margin/ShipRoot/ShipGroup/Class02/ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HangarShipItemInfoClass2;

        [AutoBind("./Margin/ShipRoot/ShipGroup/Class03/HangarShipListItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HangarShipItemClass3;

        [AutoBind("./Margin/ShipRoot/ShipGroup/Class03/ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HangarShipItemInfoClass3;

        /// <summary>
        /// Created on the first ShowCaptainFeatsInfo and null until then, which the hide paths
        /// check for.
        /// </summary>
        public CaptainFeatInfoPanelUIController m_featInfoPanelCtrl;

        /// <summary>
        /// One controller per child of CaptainFeatsGroup, in child order.
        /// </summary>
        private List<NewGetCaptainFeatsItemUIController> m_featsCtrlList = new List<NewGetCaptainFeatsItemUIController>();

        /// <summary>
        /// Rebuilt by each ShowNewCaptainInfo and holds only the feat slots that were filled.
        /// </summary>
        private UIProcess m_featProcess;

        private bool m_isShowFeatPanel;


        /// <summary>
        /// The ship click path clears the feat flag, and ShowCaptainFeatsInfo clears this one.
        /// </summary>
        private bool m_isShowShipSimpleInfo;
        /// <summary>
        /// Asset names looked up in the container for the ship items and the popup.
        /// </summary>
        private const string m_hangarShipListItemName = "HangarShipListItem";
        private const string m_ItemSimpleInfoName = "ItemSimpleInfo";
        private ItemSimpleInfoUIController m_ItemSimpleInfo;
        private List<HangarShipListItemUIController> m_shipItemCtrArray;
        /// <summary>
        /// Both are set by ShowHangarShipInfo and read when a ship item is clicked.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDict;
        private List<LBStaticHiredCaptain.ShipInfo> m_captionShipList;
    }
}
