/*
 * Drives a driving-license detail panel that shows a license's title, tech requirement and
 * per-level nodes, plus the selected check quest's allowed ship types, recommended items, rewards
 * and limit text. OnBindFiledsCompleted must run first: it builds the loss-warning controller and
 * seeds each pooled list with one template object that later updates clone from. UpdateDrivingInfo
 * and UpdateDrivingQuestInfo are called separately and each grows its pools on demand, filling the
 * first N entries and hiding the rest, so pooled objects are reused and never destroyed. Clicks on
 * item icons and the loss-warning button are re-raised as this class's events with a flag that
 * tells the two item lists apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DrivingLiscenseCheckUIController : UIControllerBase
    {
        /// <summary>
        /// Raised with false as the flag, which matches the isRecommendItem argument of
        /// GetItemSimpleInfoPosition, so a listener can pass it straight through to place its info
        /// popup.
        /// </summary>
        public event Action<UIControllerBase, bool>  EventOnRewardItemClick;
        /// <summary>
        /// Raised with true as the flag, so the popup for a recommended item is placed at the
        /// recommend dummy.
        /// </summary>
        public event Action<UIControllerBase, bool>  EventOnRecommendItemClick;
        public event Action<bool> EventOnLossWarningButtonClick;

        /// <summary>
        /// Taken from the LossWarningButton object once its controllers are created at bind time;
        /// UpdateDrivingQuestInfo relies on it being set.
        /// </summary>
        private LossWarningButtonUIController           m_lossWarningButtonUICtrl;
        /// <summary>
        /// Pool of recommended-item icons, empty after binding and grown by cloning
        /// m_commonItemGoInstance; entries beyond the current list length stay hidden.
        /// </summary>
        public List<CommonItemIconUIController>         m_recommendItemCtrlList;
        /// <summary>
        /// Pool of item reward icons; entry 0 is the instance made at bind time, which is also the
        /// template that later reward and recommend icons are cloned from.
        /// </summary>
        public List<CommonItemIconUIController>         m_rewardItemCtrlList;
        /// <summary>
        /// Pool of non-item reward rows; entry 0 is the OtherRewardGoInstance object already placed
        /// in the layout.
        /// </summary>
        public List<DrivingQuestMonryOrExpRewardItemUIController> m_otherRewardCtrlList;
        /// <summary>
        /// Pool of level nodes; entry 0 is NodeGoInstance itself, and clones are parented next to
        /// it.
        /// </summary>
        public List<DrivingLicenseNodeInfoUIController> m_nodeListCtrl;
        /// <summary>
        /// Template for every later item icon clone; it stays in use as reward icon 0, so it is
        /// hidden whenever a quest has no item rewards.
        /// </summary>
        private GameObject                              m_commonItemGoInstance;

        private const string                            PrefabAsset_CommonItem          = "CommonItemUIPrefab";
        /// <summary>
        /// UI state names set on the allowed-ship-type and requirement state controllers; the
        /// requirement controller also uses the literal states "Insufficient" and "Hide".
        /// </summary>
        private const string                            AllowInImageUIState_AllowIn     = "Normal";
        private const string                            AllowInImageUIState_NotAllowIn  = "Gray";

        #region Bind Items
        /// <summary>
        /// Binds to the panel's root, whose "Show" and "Close" states are played by
        /// CreateMainWindowProcess.
        /// </summary>
        [AutoBind("./")]
        public CommonUIStateController          m_stateCtrl;

        [AutoBind("./LicenseInfoTitle/DrivingtitleText")]
        public Text                             TitleNameText;
        
        [AutoBind("./LicenseInfoTitle/IconImage")]
        public Image                            GrandFactionImage;

        [AutoBind("./LicenseInfoTitle/DrivingRequirement")]
        public CommonUIStateController          m_drivingRequirementStateCtrl;

        [AutoBind("./LicenseInfoTitle/DrivingRequirement/SkipButton")]
        public ButtonEx                         m_skipButton;

        [AutoBind("./LicenseInfoTitle/DrivingRequirement/IconGroup/IconImage")]
        public Image                            m_iconImage;

        [AutoBind("./LicenseInfoTitle/DrivingRequirement/NameText")]
        public Text                             m_nameText;

        [AutoBind("./LicenseInfoTitle/DrivingRequirement/ValueText")]
        public Text                             m_levelRequireText;

        /// <summary>
        /// Placed node used both as level node 1 and as the template for cloned nodes.
        /// </summary>
        [AutoBind("./NodeList/Node")]
        public GameObject                       NodeGoInstance;

        [AutoBind("./CheckQuestInfo/RecommendEquipList")]
        public Transform                        RecommendItemGroup;

        [AutoBind("./CheckQuestInfo/FinishedRewardList")]
        public Transform                        ItemRewardGroup;

        [AutoBind("./CheckQuestInfo/OtherRewardGroup")]
        public Transform                        OtherRewardGroup;

        /// <summary>
        /// Placed reward row used both as the first non-item reward row and as the template for
        /// more rows.
        /// </summary>
        [AutoBind("./CheckQuestInfo/OtherRewardGroup/RewardItem")]
        public GameObject                       OtherRewardGoInstance;

        [AutoBind("./CheckQuestInfo/StartCheckButton")]
        public Button                           StartCheckButton;

        [AutoBind("./CheckQuestInfo/LimitingTitleText")]
        public GameObject                       m_limitingObj;

        [AutoBind("./CheckQuestInfo/LimitingTitleText/LimitingText")]
        public Text                             m_limitingText;

        [AutoBind("./CheckQuestInfo/LimitingTitleBGImage")]
        public GameObject                       m_limitingBgObj;

        [AutoBind("./CloseButton")]
        public ButtonEx                         CloseButton;

        [AutoBind("./BackButton")]
        public ButtonEx                         BackButton;

        /// <summary>
        /// The six state controllers below are looked up by position in UpdateDrivingQuestInfo, so
        /// their order there decides which ship type each one reflects.
        /// </summary>
        [AutoBind("./CheckQuestInfo/AllowInShipType")]
        public Button                           AllowInShipButton;

        [AutoBind("./CheckQuestInfo/AllowInShipType/Frigate")]
        public CommonUIStateController          AllowInShipTypeFrigate;

        [AutoBind("./CheckQuestInfo/AllowInShipType/Destroyer")]
        public CommonUIStateController          AllowInShipTypeDestroyer;

        [AutoBind("./CheckQuestInfo/AllowInShipType/Cruiser")]
        public CommonUIStateController          AllowInShipTypeCruiser;

        [AutoBind("./CheckQuestInfo/AllowInShipType/BattleCruiser")]
        public CommonUIStateController          AllowInShipTypeBattleCruiser;
        
        [AutoBind("./CheckQuestInfo/AllowInShipType/BattleShip")]
        public CommonUIStateController          AllowInShipTypeBattleShip;
        
        [AutoBind("./CheckQuestInfo/AllowInShipType/IndustryShip")]
        public CommonUIStateController          AllowInShipTypeIndustryShip;

        [AutoBind("./CheckQuestInfo/StateImage")]
        public Image                            m_stateImage;

        [AutoBind("./CheckQuestInfo/QuestDescText")]
        public Text                             QuestDesc;

        [AutoBind("./CheckQuestInfo/RecommendTacticsInfoText")]
        public Text                             RecommendTactics;

        [AutoBind("./CheckQuestInfo/QuestIconImage")]
        public Image                            QuestIconImage;

        [AutoBind("./RewardItemSimpleInfoDummy")]
        public Transform                        RewardItemSimpleInfoDummy;

        [AutoBind("./RecommondItemSimpleInfoDummy")]
        public Transform                        RecommondItemSimpleInfoDummy;

        /// <summary>
        /// Read as an anchored position rather than a world position, unlike the other dummies.
        /// </summary>
        [AutoBind("./AllowInShipGroupUIDummy")]
        public RectTransform                    AllowInShipInfoDummy;

        [AutoBind("./CheckQuestInfo/LossWarningButton")]
        public GameObject                       LossWarningButton;

        [AutoBind("./LossWarningDummy")]
        public RectTransform                    LossWarningDummy;
        #endregion

        #region override methods
        /// <summary>
        /// Sets AutoInitLocalizedString before calling the base, so the base step sees it. Each
        /// pooled list must exist before the Update methods run, and each placed template gets its
        /// controllers created here before its component is read; clones made later inherit those
        /// components from the template.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            
            m_recommendItemCtrlList = new List<CommonItemIconUIController>();
            m_rewardItemCtrlList = new List<CommonItemIconUIController>();
            m_otherRewardCtrlList = new List<DrivingQuestMonryOrExpRewardItemUIController>();
            m_nodeListCtrl = new List<DrivingLicenseNodeInfoUIController>();

            // Controllers must be created on the button object before GetComponent can find the
            // loss-warning controller and before its events are registered.
            PrefabControllerCreater.CreateAllControllers(LossWarningButton);
            m_lossWarningButtonUICtrl = LossWarningButton.GetComponent<LossWarningButtonUIController>();
            m_lossWarningButtonUICtrl.RegistAllEvent();
            m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;

            // One common item icon is made from the container asset and kept as the clone source,
            // so later icons are copied from this configured instance rather than loaded from the
            // asset again.
            GameObject asset = GetAssetInContainer<GameObject>(PrefabAsset_CommonItem);
            GameObject instance = GameObject.Instantiate(asset);
            instance.transform.SetParent(ItemRewardGroup, false);
            PrefabControllerCreater.CreateAllControllers(instance);
            CommonItemIconUIController controller = instance.GetComponent<CommonItemIconUIController>();
            m_rewardItemCtrlList.Add(controller);
            // Set up as reward icon index 0 with the reward click handler; clones made later for
            // the reward pool get Init and the handler in UpdateRewardItemList.
            controller.Init(true);
            controller.SetItemIndex(0);
            controller.RegisterItemClickEvent(OnRewardItemClick);

            PrefabControllerCreater.CreateAllControllers(NodeGoInstance);
            m_nodeListCtrl.Add(NodeGoInstance.GetComponent<DrivingLicenseNodeInfoUIController>());

            PrefabControllerCreater.CreateAllControllers(OtherRewardGoInstance);
            m_otherRewardCtrlList.Add(OtherRewardGoInstance.GetComponent<DrivingQuestMonryOrExpRewardItemUIController>());

            m_commonItemGoInstance = instance;
        }

        /// <summary>
        /// Fills the title, faction icon, tech requirement and level nodes from the given skill;
        /// resDict must already hold the sprites looked up here, since every sprite comes from that
        /// cache.
        /// </summary>
        public void UpdateDrivingInfo(LBPassiveSkill m_currSkill, Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataDrivingLicenseInfo drvingLisenceInfo = m_currSkill.GetDrivingLicenseInfo();
            ConfigDataPassiveSkillLevelInfo skillLevelInfo = m_currSkill.GetConfPassiveSkillLevelConfInfo();
            int level = m_currSkill.GetLevel();

            GrandFactionImage.sprite = CommonUIUtil.GetSpriteFromCache(
                resDict, 
                CommonUIUtil.GetFactionIconInDriving(drvingLisenceInfo.GrandFaction));

            var driverName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(drvingLisenceInfo.NameStrKey);
            var tempstr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Level);
            // The level format string from the string table receives the level as its first
            // argument, and the result is appended to the license name after a space.
            TitleNameText.text = string.Format("{0} {1}", driverName, string.Format(tempstr, level));

            // Only the first dependent tech is shown even if more are listed; a skill with no
            // dependency hides the whole requirement block.
            if (skillLevelInfo.DependTechList.Count > 0)
            {
                var techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(skillLevelInfo.DependTechList[0].Id);
                var imgResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", techInfo.IconArtResString);
                var tech = PlayerCtx.GetLBTech().GetTechById(techInfo.ID);
                // A tech the player does not have yet counts as level 0, so the requirement reads
                // as unmet.
                int currLevel = (tech == null) ? 0 : tech.GetLevel();

                int requireLevel = skillLevelInfo.DependTechList[0].Level;
                m_levelRequireText.text = string.Format("Lv.{0}/Lv.{1}", currLevel, requireLevel);
                m_iconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, imgResPath);
                m_nameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(techInfo.NameStrKey);
                // Example: current level 2 and required 3 gives "Lv.2/Lv.3" and the "Insufficient"
                // state; 3 against 3 gives "Normal".
                m_drivingRequirementStateCtrl.SetToUIStateExtra(
                    (currLevel >= requireLevel) ?
                    AllowInImageUIState_AllowIn :
                    "Insufficient"
                    );
            }
            else
            {
                m_drivingRequirementStateCtrl.SetToUIStateExtra("Hide");
            }

            UpdateSkillNode(drvingLisenceInfo, level, resDict);
        }

        /// <summary>
        /// Refreshes the quest half of the panel: allowed ship types, quest icon, recommended
        /// items, faction limit icon, rewards, description, limit text, tactics text and the
        /// loss-warning button, all drawn from questInfo and sprites in resDict.
        /// </summary>
        public void UpdateDrivingQuestInfo(ConfigDataQuestInfo questInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The order of this list maps to ship type values: index 0 is tested as ShipType 1,
            // index 5 as ShipType 6, so reordering it changes which icon is grayed out.
            List<CommonUIStateController> shipTypeList = new List<CommonUIStateController>
            {
                AllowInShipTypeFrigate,
                AllowInShipTypeDestroyer,
                AllowInShipTypeCruiser,
                AllowInShipTypeBattleCruiser,
                AllowInShipTypeBattleShip,
                AllowInShipTypeIndustryShip
            };
            for (int i = 0; i < shipTypeList.Count; i++)
            {
                // Each icon is "Normal" if the quest's ship type limit accepts that type,
                // otherwise "Gray".
                shipTypeList[i].SetToUIStateExtra(
                    CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(questInfo.ShipTypeLimit, (ShipType)(i + 1)) ? 
                    AllowInImageUIState_AllowIn :
                    AllowInImageUIState_NotAllowIn); 
            }

            string iconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/", questInfo.IconResPath);
            QuestIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconResPath);
            
            UpdateRecommendItemList(questInfo.RecommendItemInfoList, resDict);

            // Faction limit icon
            if (questInfo.GrandFactionLimit.Count > 0)
            {
                // Only the first faction in the limit list is shown as an icon; with no faction
                // limit the image is hidden.
                m_stateImage.gameObject.SetActive(true);
                m_stateImage.sprite = CommonUIUtil.GetSpriteFromCache(
                resDict, 
                CommonUIUtil.GetFactionIconInDriving(questInfo.GrandFactionLimit[0])
                );
            }
            else
            {
                m_stateImage.gameObject.SetActive(false);
            }

            
            UpdateRewardItemList(questInfo.RewardList, resDict);

            QuestDesc.text = QuestUIHelper.QuestDescParamReplaceByTypeInfo(questInfo);

            string limitEffectStr = questInfo != null 
                        ? ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questInfo.LimitEffectKey) 
                        : string.Empty;

            // An empty or missing limit string hides both the limit text and its background, so
            // the two are always shown or hidden together.
            if (string.IsNullOrEmpty(limitEffectStr))
            {
                UnityUtil.SetGameObjectActive(m_limitingObj,false);
                UnityUtil.SetGameObjectActive(m_limitingBgObj, false);
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_limitingObj,true);
                UnityUtil.SetGameObjectActive(m_limitingBgObj, true);
                m_limitingText.text = limitEffectStr;
            }

            RecommendTactics.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questInfo.SceneEventCompleteCondDescStrKey);

            // The loss-warning controller decides its own look from the quest; its clicks come
            // back through OnLossWarningButtonClick.
            m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(questInfo);
        }

        /// <summary>
        /// Gives a world position for the item info popup: the recommend dummy for recommended
        /// items, the reward dummy otherwise.
        /// </summary>
        public Vector3 GetItemSimpleInfoPosition(bool isRecommendItem)
        {
            if (isRecommendItem)
            {
                return RecommondItemSimpleInfoDummy.position;
            }
            else
            {
                return RewardItemSimpleInfoDummy.position;
            }
        }

        public Vector2 GetShipAllowInInfoAnchorPosition()
        {
            return AllowInShipInfoDummy.anchoredPosition;
        }

        public Vector3 GetLossWarningWindowDummyPos()
        {
            return LossWarningDummy.position;
        }

        /// <summary>
        /// Shows one node per license level, passing 1-based level numbers. Example: MaxLevel 5
        /// with 3 pooled nodes clones 2 more and shows all 5; a later license with MaxLevel 2
        /// reuses the first 2 and hides the other 3.
        /// </summary>
        private void UpdateSkillNode(ConfigDataDrivingLicenseInfo drvingLisenceInfo, int level, Dictionary<string, UnityEngine.Object> resDict)
        {
            for (int i = 0; i < drvingLisenceInfo.MaxLevel; i++)
            {
                if (i >= m_nodeListCtrl.Count)
                {
                    // Cloned from the placed template, so the clone already carries the node
                    // controller and gets the same parent as the template.
                    GameObject instance = GameObject.Instantiate(NodeGoInstance);
                    instance.transform.SetParent(NodeGoInstance.transform.parent, false);
                    DrivingLicenseNodeInfoUIController controller = instance.GetComponent<DrivingLicenseNodeInfoUIController>();
                    m_nodeListCtrl.Add(controller);
                }

                m_nodeListCtrl[i].gameObject.SetActive(true);
                m_nodeListCtrl[i].UpdateDrivingLicenseNode(drvingLisenceInfo, level, i + 1, resDict);
            }

            //hide remain nodes
            for (int i = drvingLisenceInfo.MaxLevel; i < m_nodeListCtrl.Count; i++)
            {
                m_nodeListCtrl[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows one icon per recommended item, reusing pooled icons and hiding any left over from
        /// a longer earlier list.
        /// </summary>
        private void UpdateRecommendItemList(List<RecommendItemInfo> recommendItemList, Dictionary<string, UnityEngine.Object> resDict)
        {
            for (int i = 0; i < recommendItemList.Count; i++)
            {
                if (i >= m_recommendItemCtrlList.Count)
                {
                    // New icons are cloned from the common item template, then initialized and
                    // given the recommend click handler once; reused icons keep the handler from
                    // when they were created.
                    GameObject instance = GameObject.Instantiate(m_commonItemGoInstance);
                    instance.transform.SetParent(RecommendItemGroup, false);
                    CommonItemIconUIController controller = instance.GetComponent<CommonItemIconUIController>();
                    m_recommendItemCtrlList.Add(controller);

                    controller.gameObject.SetActive(true);
                    controller.Init(true);
                    controller.RegisterItemClickEvent(OnRecommendItemClick);
                }

                m_recommendItemCtrlList[i].gameObject.SetActive(true);
                StoreItemType itemType = recommendItemList[i].ItemType;
                int id = recommendItemList[i].ConfigId; 
                object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(itemType, id);
                // Recommended items carry only a type and config id, so the icon data has no count
                // and no bind flag.
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.m_configId = id;
                itemInfo.m_type = itemType;
                m_recommendItemCtrlList[i].SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);

                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                    itemType,
                    itemConfigData, 
                    isBind:false,
                    isShowLock:false, 
                    ctrl:m_recommendItemCtrlList[i], 
                    resDict:resDict);
            }

            for (int i = recommendItemList.Count; i < m_recommendItemCtrlList.Count; i++)
            {
                m_recommendItemCtrlList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sorts the quest's rewards into item rewards, which fill the item icon pool, and other
        /// rewards, which fill the reward-row pool. Reward types not named in the switch are left
        /// out of both lists.
        /// </summary>
        private void UpdateRewardItemList(List<QuestRewardInfo> rewardList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The player's home faction is needed to resolve grand-faction rewards into a concrete
            // item.
            ProjectXPlayerContext playCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockCharacterBase lbCharacter = playCtx.GetLBCharacter();
            List<QuestRewardInfo> itemList = new List<QuestRewardInfo>();
            List<QuestRewardInfo> monryOrExpList = new List<QuestRewardInfo>();
            for (int i = 0; i < rewardList.Count; i++)
            {
                QuestRewardInfo info = rewardList[i];
                switch (info.RewardType)
                {
                    case QuestRewardType.QuestRewardType_Item:
                    case QuestRewardType.QuestRewardType_BindItem:
                        itemList.Add(info);
                        break;
                    case QuestRewardType.QuestRewardType_Exp:
                    case QuestRewardType.QuestRewardType_Currency:
                    case QuestRewardType.QuestRewardType_FactionCredit:
                    case QuestRewardType.QuestRewardType_Buff:
                        monryOrExpList.Add(info);
                        break;
                    // P1 is the id of a grand-faction reward config; the first entry whose faction
                    // matches the player's home faction becomes a plain item reward. If the config
                    // is missing or no entry matches, nothing is added.
                    case QuestRewardType.QuestRewardType_GrandFactionItem:
                    {
                        var grandFactionReward = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(info.P1);
                        if (grandFactionReward != null)
                        {
                            for (int j = 0; j < grandFactionReward.RewardList.Count; ++j)
                            {
                                if (grandFactionReward.RewardList[j].GrandFaction == lbCharacter.GetMotherLand())
                                {
                                    QuestRewardInfo temp = new QuestRewardInfo();
                                    temp.RewardType = QuestRewardType.QuestRewardType_Item;
                                    // Rewritten into the same P1/P2/P3 layout that plain item
                                    // rewards use below: item type, item id and count.
                                    temp.P1 = (int)grandFactionReward.RewardList[j].ItemType;
                                    temp.P2 = grandFactionReward.RewardList[j].ItemId;
                                    temp.P3 = grandFactionReward.RewardList[j].ItemCount;
                                    itemList.Add(temp);
                                    break;
                                }
                            }
                        }
                    }
                        break;
                    // Same lookup as the case above, but the resolved reward is marked as a bind
                    // item.
                    case QuestRewardType.QuestRewardType_GrandFactionBindItem:
                    {
                        var grandFactionReward = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(info.P1);
                        if (grandFactionReward != null)
                        {
                            for (int j = 0; j < grandFactionReward.RewardList.Count; ++j)
                            {
                                if (grandFactionReward.RewardList[j].GrandFaction == lbCharacter.GetMotherLand())
                                {
                                    QuestRewardInfo temp = new QuestRewardInfo();
                                    temp.RewardType = QuestRewardType.QuestRewardType_BindItem;
                                    temp.P1 = (int)grandFactionReward.RewardList[j].ItemType;
                                    temp.P2 = grandFactionReward.RewardList[j].ItemId;
                                    temp.P3 = grandFactionReward.RewardList[j].ItemCount;
                                    itemList.Add(temp);
                                    break;
                                }
                            }
                        }
                    }
                        break;
                }
            }

            // Non-item rewards get an icon sprite and a display string from the quest helper; rows
            // past the list length are hidden.
            for (int i = 0; i < monryOrExpList.Count; i++)
            {
                if (i >= m_otherRewardCtrlList.Count)
                {
                    GameObject instance = GameObject.Instantiate(OtherRewardGoInstance);
                    instance.transform.SetParent(OtherRewardGroup, false);
                    var controller = instance.GetComponent<DrivingQuestMonryOrExpRewardItemUIController>();
                    m_otherRewardCtrlList.Add(controller);
                }

                m_otherRewardCtrlList[i].gameObject.SetActive(true);
                string iconResPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(monryOrExpList[i]);
                Sprite icon = CommonUIUtil.GetSpriteFromCache(resDict, iconResPath);
                string defaultValueStr = QuestUIHelper.GetRewardValueWithInfo(monryOrExpList[i]);
                m_otherRewardCtrlList[i].UpdateItemInfo(icon, defaultValueStr);
            }

            for (int i = monryOrExpList.Count; i < m_otherRewardCtrlList.Count; i++)
            {
                m_otherRewardCtrlList[i].gameObject.SetActive(false);
            }

            // Each item reward reads P1 as the store item type, P2 as the config id and P3 as the
            // count. Example: P1 holding an item type, P2 = 1001 and P3 = 5 shows item 1001 with a
            // count of 5.
            for (int i = 0; i < itemList.Count; i++)
            {
                QuestRewardInfo info = itemList[i];
                if (i >= m_rewardItemCtrlList.Count)
                {
                    // Extra reward icons are cloned from the template, which is itself reward icon
                    // 0, and get the reward click handler once at creation.
                    GameObject instance = GameObject.Instantiate(m_commonItemGoInstance);
                    instance.transform.SetParent(ItemRewardGroup, false);
                    var controller = instance.GetComponent<CommonItemIconUIController>();
                    controller.gameObject.SetActive(true);
                    controller.Init(true);
                    controller.RegisterItemClickEvent(OnRewardItemClick);
                    m_rewardItemCtrlList.Add(controller);
                }

                m_rewardItemCtrlList[i].gameObject.SetActive(true);
                StoreItemType itemType = (StoreItemType)info.P1;
                object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(itemType, info.P2);
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.m_configId = info.P2;
                itemInfo.m_type = itemType;
                // Bind status comes from the reward type, so both plain bind rewards and
                // grand-faction bind rewards show as bound.
                itemInfo.m_isBind = info.RewardType == QuestRewardType.QuestRewardType_BindItem;
                itemInfo.m_count = info.P3;
                m_rewardItemCtrlList[i].SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);

                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                    itemType,
                    itemConfigData,
                    isBind:itemInfo.m_isBind,
                    isShowLock:false,
                    ctrl:m_rewardItemCtrlList[i], 
                    resDict:resDict,
                    count:itemInfo.m_count);
            }

            // When a quest has no item rewards this also hides icon 0, the template instance.
            for (int i = itemList.Count; i < m_rewardItemCtrlList.Count; i++)
            {
                m_rewardItemCtrlList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Read each time it is used; it is null if the current player context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Builds a UI process that moves the root state controller to "Show" or "Close"; it runs
        /// in parallel mode unless the caller passes another mode.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                mode,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState)
            );
        }
        #endregion

        #region Event register
        /// <summary>
        /// Bound to every reward icon, including icon 0 made at bind time; listeners are called
        /// only if any are registered.
        /// </summary>
        protected void OnRewardItemClick(UIControllerBase ctrl)
        {
            if (EventOnRewardItemClick != null)
            {
                EventOnRewardItemClick(ctrl, false);
            }
        }

        protected void OnRecommendItemClick(UIControllerBase ctrl)
        {
            if (EventOnRecommendItemClick != null)
            {
                EventOnRecommendItemClick(ctrl, true);
            }
        }

        /// <summary>
        /// Passes the loss-warning button's flag on to listeners unchanged.
        /// </summary>
        protected void OnLossWarningButtonClick(bool isDanger)
        {
            if (EventOnLossWarningButtonClick != null)
            {
                EventOnLossWarningButtonClick(isDanger);
            }
        }
        #endregion

    }
}
