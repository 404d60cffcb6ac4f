/*
 * Fills a tech-upgrade panel for one tech: its icon, name, current and next level, effect changes
 * per property, player-level and prerequisite-tech conditions, the chosen captain, resource costs,
 * instant-upgrade price, upgrade time and the three currency balances. SetTechUpgradInfo is the
 * entry point; it draws the parts that depend only on the tech and then calls
 * SetOtherTechUpgradeInfo, which can also be called alone to redraw the captain-dependent parts.
 * Costs and times are computed twice, once without and once with the captain, so the panel can
 * show what the captain changes. Cost rows, effect rows and the captain icon are child controllers
 * created on demand and reused across refreshes, and every click handler only forwards the click
 * through a public event.
 */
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
    public class TechUpgradeInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Pool of cost rows, indexed by position in the cost list; GetCostItemUICtrl grows it and
        /// Clear empties it.
        /// </summary>
        private List<TechCostItemUIController> m_upgradeCostItemCtrlList = new List<TechCostItemUIController>();
        /// <summary>
        /// Created once, on first use, by GetCaptainIconCtrl and then reused.
        /// </summary>
        private CommonCaptainIconUIController m_captainIconCtrl;
        /// <summary>
        /// Written at the end of SetOtherTechUpgradeInfo as the combined result of the
        /// affordability and validity checks.
        /// </summary>
        private bool m_isAllConditionCheckOk = true;
        /// <summary>
        /// Id of the first prerequisite tech from the last refresh that had one;
        /// OnGoToPreTechButtonClick sends it out.
        /// </summary>
        private int m_dependTechId;
        /// <summary>
        /// Effect rows; the first entry is the EffectItem template itself, and later entries are
        /// clones of it.
        /// </summary>
        private List<TechUpgradeInfoLevelUpEffectItemUIController>
            m_levelUpEffecItemCtrlList = new List<TechUpgradeInfoLevelUpEffectItemUIController>();
        /// <summary>
        /// Bound to the panel root node.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_commonUIStateCtrl;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx CloseButton;
        [AutoBind("./UpgradePanel/Buttons/UpgradeImmediatelyButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx UpgradeImmediatelyButton;
        [AutoBind("./UpgradePanel/Buttons/UpgradeButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx UpgradeButton;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/CaptainPanel/DeleteCaptainPanel/DeleteButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx DeleteButton;
        [AutoBind("./UpgradePanel/TechItemInfoGroup/SkillBGImage/TechIconImage", AutoBindAttribute.InitState.NotInit)]
        public Image TechIconImage;
        /// <summary>
        /// Bound to the same node as PreconfitionTechIcon below, so both fields refer to one icon.
        /// </summary>
        [AutoBind("./UpgradePanel/UpgradePreparePanel/PreconditionGroup/PreconditionTechLevel/Icon",
            AutoBindAttribute.InitState.NotInit)]
        public Image DependTechIconImage;
        [AutoBind("./UpgradePanel/TechItemInfoGroup/TechNameText", AutoBindAttribute.InitState.NotInit)]
        public Text TechNameText;
        [AutoBind("./UpgradePanel/TechItemInfoGroup/LevelUpGroup/CurrentLvTextGroup/LvText", AutoBindAttribute.InitState.NotInit)]
        public Text CurrentLevelText;
        [AutoBind("./UpgradePanel/TechItemInfoGroup/LevelUpGroup/NextLvTextGroup/LvText", AutoBindAttribute.InitState.NotInit)]
        public Text NextLeveltext;
        [AutoBind("./UpgradePanel/TechItemInfoGroup/EffectUpGroup/EffectUpItem/TechPropertyText", AutoBindAttribute.InitState.NotInit)]
        public Text TechPropNameText;
        [AutoBind("./UpgradePanel/TechItemInfoGroup/EffectUpGroup/EffectUpItem/EffectUpGroup/CurrentValueText", AutoBindAttribute.InitState.NotInit)]
        public Text CurrentTechPropValueText;
        [AutoBind("./UpgradePanel/TechItemInfoGroup/EffectUpGroup/EffectUpItem/EffectUpGroup/NextValueText", AutoBindAttribute.InitState.NotInit)]
        public Text NextTechPropValueText;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/PreconditionGroup/PreconditionTechLevel/ShareButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx GoToPreTechButton;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/PreconditionGroup/CommanderLevelCondition", 
            AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController CommanderLevelConditionStateCtrl;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/PreconditionGroup/CommanderLevelCondition/CurrentLevelText", AutoBindAttribute.InitState.NotInit)]
        public Text CommanderLevelConditionText;
        /// <summary>
        /// The same node is also bound as PreconditionTechLvStateCtrl; hiding it hides the whole
        /// prerequisite row, including GoToPreTechButton.
        /// </summary>
        [AutoBind("./UpgradePanel/UpgradePreparePanel/PreconditionGroup/PreconditionTechLevel", AutoBindAttribute.InitState.NotInit)]
        public GameObject PreconditionLevelRoot;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/PreconditionGroup/PreconditionTechLevel/PreTechName", AutoBindAttribute.InitState.NotInit)]
        public Text PreconditionTechNameText;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/PreconditionGroup/PreconditionTechLevel/Icon",
            AutoBindAttribute.InitState.NotInit)]
        public Image PreconfitionTechIcon;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/PreconditionGroup/PreconditionTechLevel",
            AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController PreconditionTechLvStateCtrl;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/PreconditionGroup/PreconditionTechLevel/LvText", AutoBindAttribute.InitState.NotInit)]
        public Text PreconditionLevelText;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/ConsumeResourceRoot/ConsumeResourceGroup",
            AutoBindAttribute.InitState.NotInit)]
        public GameObject ResourceItemGroup;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/CaptainPanel/AddCaptainPanel/AddCaptain", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx ChooseCaptainButton;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/CaptainPanel", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController CaptainPanelStateCtrl;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/CaptainPanel/DeleteCaptainPanel/CaptainDummy", AutoBindAttribute.InitState.NotInit)]
        public GameObject CaptainIconDummy;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/CaptainPanel/DeleteCaptainPanel/Name", AutoBindAttribute.InitState.NotInit)]
        public Text CaptainNameText;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/CaptainPanel/DeleteCaptainPanel/ChooseCaptainButton",
            AutoBindAttribute.InitState.NotInit)]
        public Button ChooseCaptainButton2;
        [AutoBind("./UpgradePanel/Buttons/UpgradeImmediatelyButton/MoneyNumberGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text UpgradeImmediatelyCostText;
        [AutoBind("./UpgradePanel/Buttons/UpgradeButton/TimerNumberGroup/TimerNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text UpgradeTimeText;
        [AutoBind("./UpgradePanel/Buttons/UpgradeButton/TimerNumberGroup/ArrowImage", AutoBindAttribute.InitState.NotInit)]
        public Image TimeCpationEffectImage;
        /// <summary>
        /// Same node as UpgradeImmediatelyButton, used here only to switch its Normal or Gray look.
        /// </summary>
        [AutoBind("./UpgradePanel/Buttons/UpgradeImmediatelyButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController UpgradeImmediateButtonStateCtrl;
        [AutoBind("./UpgradePanel/Buttons/UpgradeButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController UpgradeNormalButtonStateCtrl;
        [AutoBind("./UpgradePanel/TechItemInfoGroup/EffectUpGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject UpgradeEffectRoot;
        [AutoBind("./UpgradePanel/TechItemInfoGroup/EffectUpGroup/EffectUpItem", AutoBindAttribute.InitState.NotInit)]
        public GameObject EffectItem;
        [AutoBind("./MoneyGroup/CMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text BindMoneyText;
        [AutoBind("./MoneyGroup/SMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text TradeMoneyText;
        [AutoBind("./MoneyGroup/IRMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text RealMoneyText;
        [AutoBind("./MoneyGroup/CMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx BindMoneyAddButton;
        [AutoBind("./MoneyGroup/SMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx TradeMoneyAddButton;
        [AutoBind("./MoneyGroup/IRMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx RealMoneyAddButton;
        /// <summary>
        /// Both this state controller and the button below are bound to the same node.
        /// </summary>
        [AutoBind("./UpgradePanel/UpgradePreparePanel/MonthGroup/MonthCardRemind", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_monthCardPriviledgeStateCtrl;
        [AutoBind("./UpgradePanel/UpgradePreparePanel/MonthGroup/MonthCardRemind", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_monthCardPriviledgeButton;

        /// <summary>
        /// Runs once the bound fields are filled, so the click listeners and the first effect row
        /// are set up here before any SetTechUpgradInfo call.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already in place while the base runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Each listener is keyed by the bound field's name as a string.
            SetButtonClickListener("GoToPreTechButton", OnGoToPreTechButtonClick);
            SetButtonClickListener("BindMoneyAddButton", OnBindMoneyAddButtonClick);
            SetButtonClickListener("TradeMoneyAddButton", OnTradeMoneyAddButtonClick);
            SetButtonClickListener("RealMoneyAddButton", OnRealMoneyAddButtonClick);
            // The template row needs its controllers created so that its controller can be fetched
            // below and reused as the first effect row.
            PrefabControllerCreater.CreateAllControllers(EffectItem);
            var techLevelUpEffectCtrl = EffectItem.GetComponent<TechUpgradeInfoLevelUpEffectItemUIController>();
            m_levelUpEffecItemCtrlList.Add(techLevelUpEffectCtrl);
        }

        /// <summary>
        /// Releases the cost rows and detaches the listeners of four events before the base
        /// cleanup; the captain icon and effect rows are kept.
        /// </summary>
        public override void Clear()
        {
            foreach (var upgradeCostItemCtrl in m_upgradeCostItemCtrlList)
            {
                upgradeCostItemCtrl.Clear();
            }
            // After this, GetCostItemUICtrl instantiates new rows from the prefab on the next
            // refresh.
            m_upgradeCostItemCtrlList.Clear();
            EventOnGetItemClick = null;
            EventOnItemClick = null;
            EventOnCaptainIconClick = null;
            EventOnGoToPreTechButton = null;
            base.Clear();
        }

        /// <summary>
        /// Entry point. An unknown tech id is logged and nothing is changed. Otherwise the icon,
        /// name, levels, effect rows and currency balances are drawn, and the rest is handed to
        /// SetOtherTechUpgradeInfo.
        /// </summary>
        public void SetTechUpgradInfo(int techId, ulong captainInsId,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataTechInfo techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
            if (techInfo == null)
            {
                Debug.LogError("SetTechUpgradInfo -- Tech Id Error!");
                return;
            }
            var iconFullPath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", techInfo.IconArtResString);
            TechIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconFullPath);
            TechNameText.text =
                ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(techInfo.NameStrKey);
            var techById = PlayerCtx.GetLBTech().GetTechById(techId);
            // A tech the player does not own yet counts as level 0, so the panel shows 0 and 1.
            int currLevel = techById == null ? 0 : techById.GetLevel();
            CurrentLevelText.text = currLevel.ToString();
            NextLeveltext.text = (currLevel + 1).ToString();
            UpdateUpgradeEffectPropertyInfo(currLevel, techInfo);
            var playerContext = ZendaNex.Runtime.GameManager.Instance.PlayerContext
                as ProjectXPlayerContext;
            BindMoneyText.text = StringFormatUtil.ConvertCountToUnitString(
                playerContext.GetLBCharacter().GetBindMoney(), DigitFormatUtil.DigitFormatType.None);
            TradeMoneyText.text = StringFormatUtil.ConvertCountToUnitString(
                playerContext.GetLBCharacter().GetTradeMoney(), DigitFormatUtil.DigitFormatType.None);
            RealMoneyText.text =  StringFormatUtil.ConvertCountToUnitString(
                playerContext.GetLBCharacter().GetRealMoney(), DigitFormatUtil.DigitFormatType.None);
            // Decides whether SetOtherTechUpgradeInfo offers the captain slot as empty or as
            // unusable.
            var hasCanUsedCaptain = TechUpgradeChooseCaptainUITask.HasCanUsedCaptain();
            SetOtherTechUpgradeInfo(techId, captainInsId, hasCanUsedCaptain, resDict);
        }

        /// <summary>
        /// Redraws the conditions, captain slot, costs, buttons and time. It looks the tech up
        /// without a null check, so it expects an id that resolves in config, as SetTechUpgradInfo
        /// has already ensured.
        /// </summary>
        public void SetOtherTechUpgradeInfo(int techId, ulong captainInsId,
            bool hasCanUsedCaptain, Dictionary<string, UnityEngine.Object> resDict)
        {
            var techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
            var techById = PlayerCtx.GetLBTech().GetTechById(techId);
            var currLevel =  techById == null ? 0 : techById.GetLevel();
            // The level list is zero-based by target level: the entry at index currLevel holds the
            // requirements for level currLevel+1. For example, level 0 reads index 0, which is the
            // data for level 1.
            var techLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(
                techInfo.LevelInfoIdList[currLevel]);
            var checkCondition = true;
            var currPlayerLevel = PlayerCtx.GetLBCharacter().GetLevel();
            // Starts the overall condition from the player-level check; the prerequisite check
            // below can only turn it false.
            checkCondition = currPlayerLevel >= techLevelInfo.PlayerLevelRequire;
            CommanderLevelConditionStateCtrl.SetToUIStateExtra(
                currPlayerLevel >= techLevelInfo.PlayerLevelRequire ? "Satisfy" : "Unsatisfy");
            CommanderLevelConditionText.text = string.Format("{0}/{1}", currPlayerLevel.ToString(), 
                techLevelInfo.PlayerLevelRequire.ToString() );
            // Only the first entry of DependTechList is shown and checked.
            var hasDependTech = (techLevelInfo.DependTechList.Count > 0);
            PreconditionLevelRoot.SetActive(hasDependTech);
            if (hasDependTech)
            {
                m_dependTechId = techLevelInfo.DependTechList[0].Id;
                var dependTechLevel = techLevelInfo.DependTechList[0].Level;
                var techInfo2 = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(m_dependTechId);
                PreconditionTechNameText.text =
                    ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(techInfo2.NameStrKey);
                var techById2 = PlayerCtx.GetLBTech().GetTechById(m_dependTechId);
                var currTechLevel = techById2 == null ? 0 : techById2.GetLevel();
                // For example, a requirement of level 3 while the player's prerequisite is at
                // level 2 gives false and shows "Lv.2/Lv.3" in the Unsatisfy state.
                checkCondition = currTechLevel >= dependTechLevel && checkCondition;
                PreconditionTechLvStateCtrl.SetToUIStateExtra(
                    currTechLevel >= dependTechLevel ? "Satisfy" : "Unsatisfy");
                PreconditionLevelText.text = $"Lv.{currTechLevel}/Lv.{dependTechLevel}";
                var iconFullPath = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", techInfo2.IconArtResString);
                DependTechIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconFullPath);
            }
            // captain is null when no hired captain matches captainInsId, and it is passed on to
            // the cost and time calculations as it is.
            var captain = PlayerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captainInsId);
            // The captain is shown only when every condition holds and an id was given. Otherwise
            // the slot shows "NoCaptain" if some captain could be chosen, or "NoUseCaptain" if
            // none can.
            if (!checkCondition || captainInsId == 0)
            {
                CaptainPanelStateCtrl.SetToUIStateExtra(hasCanUsedCaptain ? "NoCaptain" : "NoUseCaptain");
            }
            else
            {
                CaptainPanelStateCtrl.SetToUIStateExtra("HaveCaptain");
                var ctrl = GetCaptainIconCtrl();
                ctrl.SetCaptainInfo(captain, false, resDict);
                CaptainNameText.text = captain.GetName();
            }
            // All pooled rows are hidden first, so rows left over from a tech with more costs stay
            // hidden.
            foreach (var ctrl2 in m_upgradeCostItemCtrlList)
            {
                ctrl2.gameObject.SetActive(false);
            }
            // The base cost without a captain, paired below with the captain-adjusted cost so each
            // row can show both.
            var upgradeCostList = 
                PlayerCtx.GetLBTech().CalcTechUpgradeRealCost(techId, currLevel + 1, null);
            var upgradeCostList2 =
                PlayerCtx.GetLBTech().CalcTechUpgradeRealCost(techId, currLevel + 1, captain);
            // The loop runs over the base list's count and indexes the captain list at the same
            // position, so the two lists must match entry for entry.
            for (var i = 0; i < upgradeCostList.Count; i++)
            {
                var techCostItemUiController = GetCostItemUICtrl(i);
                techCostItemUiController.gameObject.SetActive(true);
                techCostItemUiController.SetCostItemInfo(upgradeCostList2[i], upgradeCostList[i], resDict);
            }
            var lbTech = PlayerCtx.GetLBTech();
            var checkTechUpgradeValid = false;
            var checkCost = false;
            var canEnough = false;
            int notEnoughType = 0;
            var exchangeCost = 0;
            // Whether the upgrade to the next level is allowed for the player; the out value is
            // overwritten by the next call.
            checkTechUpgradeValid = lbTech.CheckTechUpgradeValid(techId, currLevel + 1, out notEnoughType);
            // Affordability is checked against the captain-adjusted cost, the one actually paid.
            checkCost = PlayerCtx.GetLBCharacter().CheckCostInfo(upgradeCostList2, out notEnoughType);
            var exchangeReal = PlayerCtx.GetLBCharacter().GetRealMoney();
            exchangeCost = PlayerCtx.GetLBTech().CalcTechUpgradeByRealMoneyCost(techId, currLevel + 1);
            // For example, a price of 500 with 300 real money gives false, and the instant button
            // turns Gray.
            canEnough = (ulong)exchangeCost <= exchangeReal;
            UpgradeImmediatelyCostText.text = exchangeCost.ToString();
            UpgradeImmediateButtonStateCtrl.SetToUIStateExtra(canEnough ? "Normal" : "Gray");
            // True only when the instant price is affordable, the upgrade is allowed and the
            // adjusted cost is met.
            m_isAllConditionCheckOk = (canEnough && checkTechUpgradeValid && checkCost);
            // Base time and captain time. When captain is null, both calls get the same arguments.
            var originTime = PlayerCtx.GetLBTech().CalcTechUpgradeTime(techLevelInfo, techInfo, null);
            var upgradeTime = PlayerCtx.GetLBTech().CalcTechUpgradeTime(techLevelInfo, techInfo, captain);
            UpgradeTimeText.text = StringFormatUtil.ConvertTimpSpanToString(TimeSpan.FromSeconds(upgradeTime));
            // The normal button ignores the instant price and needs only validity and the adjusted
            // cost.
            UpgradeNormalButtonStateCtrl.SetToUIStateExtra(checkTechUpgradeValid && checkCost ? "Normal" : "Gray");
            // The arrow is shown only when the captain shortens the upgrade, for example 3000
            // seconds against a base of 3600.
            TimeCpationEffectImage.gameObject.SetActive(upgradeTime < originTime);
        }

        public void SetMonthCardPriviledgeState(string state)
        {
            m_monthCardPriviledgeStateCtrl.SetToUIStateExtra(state, true);
        }
        
        public void PlaySpeedUpEffect()
        {
        }

        /// <summary>
        /// Builds the current and next property lists for the effect rows. At level 0 there is no
        /// current level data, so the current list is made from the level-1 property ids with value
        /// 0, which gives rows that read 0 to the level-1 value.
        /// </summary>
        private void UpdateUpgradeEffectPropertyInfo(int currLevel, ConfigDataTechInfo techInfo)
        {
            List<CommonPropertyInfo> currPropertyInfoList = null;
            List<CommonPropertyInfo> nextPropertyInfoList = null;
            // Level currLevel's data sits at index currLevel-1, the same zero-based mapping used
            // in SetOtherTechUpgradeInfo.
            ConfigDataTechLevelInfo currLevelInfo = currLevel == 0 ? null :
                ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techInfo.LevelInfoIdList[currLevel - 1]);
            if (currLevelInfo == null)
            {
                currPropertyInfoList = new List<CommonPropertyInfo>();
                var nextTechLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techInfo.LevelInfoIdList[0]);
                // A captain buff takes precedence over the level's own properties, in the same
                // order GetPropertyInfoList4TechLevelInfo uses, so the ids and counts of the two
                // lists line up.
                if (nextTechLevelInfo.BufId4Captain != 0)
                {
                    var nextBufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(nextTechLevelInfo.BufId4Captain);
                    foreach (var buf in nextBufInfo.PropertiesList)
                    {
                        currPropertyInfoList.Add(new CommonPropertyInfo()
                        {
                            Id = buf.Id,
                            Value = 0.0F
                        });
                    }
                }
                else if (nextTechLevelInfo.PropertiesList != null && nextTechLevelInfo.PropertiesList.Count > 0)
                {
                    foreach (var commonProperty in nextTechLevelInfo.PropertiesList)
                    {
                        currPropertyInfoList.Add(new CommonPropertyInfo()
                        {
                            Id = commonProperty.Id,
                            Value = 0.0F
                        });
                    }
                }
            }
            else
            {
                currPropertyInfoList = GetPropertyInfoList4TechLevelInfo(currLevelInfo);
            }
            // Index currLevel is the next level's data. For example, level 2 compares index 1
            // (current) with index 2 (next).
            var nextLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechLevelInfo(techInfo.LevelInfoIdList[currLevel]);
            nextPropertyInfoList = GetPropertyInfoList4TechLevelInfo(nextLevelInfo);
            UpdateTechLevelUpEffectItemList(currPropertyInfoList, nextPropertyInfoList);
        }

        /// <summary>
        /// Pairs the current and next lists by position, one effect row per property. If either
        /// list is null or their counts differ, the call does nothing and the rows keep their last
        /// content.
        /// </summary>
        private void UpdateTechLevelUpEffectItemList(List<CommonPropertyInfo> currLevelPropertyList,
            List<CommonPropertyInfo> nextLevelPropertyList)
        {
            if (currLevelPropertyList == null || nextLevelPropertyList == null ||
                currLevelPropertyList.Count != nextLevelPropertyList.Count)
            {
                return;
            }

            // Grows the pool by cloning the template row. For example, one row and three
            // properties means two clones are added.
            if (m_levelUpEffecItemCtrlList.Count < currLevelPropertyList.Count)
            {
                var addCount = currLevelPropertyList.Count - m_levelUpEffecItemCtrlList.Count;
                for (var i = 0; i < addCount; i++)
                {
                    var item = GameObject.Instantiate(EffectItem);
                    // Passing false keeps the clone's local layout values under the effect group
                    // instead of its world position.
                    item.transform.SetParent(UpgradeEffectRoot.transform, false);
                    var ctrl = item.GetComponent<TechUpgradeInfoLevelUpEffectItemUIController>();
                    m_levelUpEffecItemCtrlList.Add(ctrl);
                }
            }
            
            // Rows beyond the property count are hidden, not destroyed. For example, three rows
            // and two properties leave the third hidden.
            for (var i = 0; i < m_levelUpEffecItemCtrlList.Count; i++)
            {
                var effectItemCtrl = m_levelUpEffecItemCtrlList[i];
                if (i < currLevelPropertyList.Count)
                {
                    effectItemCtrl.UpdateEffectItemInfo(currLevelPropertyList[i], nextLevelPropertyList[i]);
                    UnityUtil.SetGameObjectActive(effectItemCtrl.gameObject, true);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(effectItemCtrl.gameObject, false);
                }
            }
        }

        /// <summary>
        /// Returns the captain buff's property list when the level has a buff, otherwise the
        /// level's own properties, or null when the level has neither.
        /// </summary>
        private List<CommonPropertyInfo> GetPropertyInfoList4TechLevelInfo(ConfigDataTechLevelInfo techLevelInfo)
        {
            if (techLevelInfo.BufId4Captain != 0)
            {
                var bufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(techLevelInfo.BufId4Captain);
                return bufInfo.PropertiesList;
            }

            if (techLevelInfo.PropertiesList != null && techLevelInfo.PropertiesList.Count > 0)
            {
                return techLevelInfo.PropertiesList;
            }

            return null;
        }

        /// <summary>
        /// Returns the cost row at idx, reusing a pooled one or instantiating the prefab and wiring
        /// its two buttons when idx is past the end of the pool. Callers ask for indexes in order
        /// from 0, so each new row lands at position idx.
        /// </summary>
        private TechCostItemUIController GetCostItemUICtrl(int idx)
        {
            TechCostItemUIController ctrl = null;
            if (idx < m_upgradeCostItemCtrlList.Count)
            {
                ctrl = m_upgradeCostItemCtrlList[idx];
            }
            else
            {
                var res = GetAssetInContainer<GameObject>("UpgradeCostItemPrefab");
                var go = GameObject.Instantiate(res);
                go.transform.SetParent(ResourceItemGroup.transform, false);
                PrefabControllerCreater.CreateAllControllers(go);
                ctrl = go.GetComponent<TechCostItemUIController>();
                // The row's AddButton leads to EventOnGetItemClick and its ItemButton to
                // EventOnItemClick, with the row itself as the argument.
                ctrl.SetButtonClickListener("AddButton", OnUpgradeGetItemClick);
                ctrl.SetButtonClickListener("ItemButton", OnUpgradeItemClick);
                m_upgradeCostItemCtrlList.Add(ctrl);
            }
            ctrl.gameObject.SetActive(true);

            return ctrl;
        }

        /// <summary>
        /// Lazily creates the captain icon under CaptainIconDummy on the first call and returns the
        /// same instance after that.
        /// </summary>
        private CommonCaptainIconUIController GetCaptainIconCtrl()
        {
            if (m_captainIconCtrl == null)
            {
                var res = GetAssetInContainer<GameObject>("CaptainIconPrefab");
                var go = GameObject.Instantiate(res);
                go.transform.SetParent(CaptainIconDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(go);
                m_captainIconCtrl = go.GetComponent<CommonCaptainIconUIController>();
                m_captainIconCtrl.Init(true);
                m_captainIconCtrl.SetButtonClickListener("IconButton", OnCaptainIconClick);
            }

            return m_captainIconCtrl;
        }

        private void OnBindMoneyAddButtonClick(UIControllerBase ctrl)
        {
            EventOnCurrencyAddButtonClick?.Invoke(CurrencyType.CurrencyType_BindMoney);
        }

        private void OnTradeMoneyAddButtonClick(UIControllerBase ctrl)
        {
            EventOnCurrencyAddButtonClick?.Invoke(CurrencyType.CurrencyType_TradeMoney);
        }

        private void OnRealMoneyAddButtonClick(UIControllerBase ctrl)
        {
            EventOnCurrencyAddButtonClick?.Invoke(CurrencyType.CurrencyType_RealMoney);
        }

        /// <summary>
        /// The row passed in is forwarded only if it is a cost row; any other controller is
        /// ignored.
        /// </summary>
        private void OnUpgradeGetItemClick(UIControllerBase ctrl)
        {
            var costItemUiController = ctrl as TechCostItemUIController;
            if (costItemUiController != null)
            {
                EventOnGetItemClick?.Invoke(costItemUiController);
            }
        }

        private void OnUpgradeItemClick(UIControllerBase ctrl)
        {
            var costItemUiController = ctrl as TechCostItemUIController;
            if (costItemUiController != null)
            {
                EventOnItemClick?.Invoke(costItemUiController);
            }
        }

        private void OnCaptainIconClick(UIControllerBase ctrl)
        {
            EventOnCaptainIconClick?.Invoke();
        }

        /// <summary>
        /// Sends the prerequisite id kept from the last refresh. The button sits under
        /// PreconditionLevelRoot, which is hidden when the current level has no prerequisite.
        /// </summary>
        private void OnGoToPreTechButtonClick(UIControllerBase ctrl)
        {
            EventOnGoToPreTechButton?.Invoke(m_dependTechId);
        }

        /// <summary>
        /// Carries the currency whose add button was pressed.
        /// </summary>
        public event Action<CurrencyType> EventOnCurrencyAddButtonClick;
        
        /// <summary>
        /// Carries the cost row whose AddButton was pressed.
        /// </summary>
        public event Action<TechCostItemUIController> EventOnGetItemClick;

        /// <summary>
        /// Carries the cost row whose ItemButton was pressed.
        /// </summary>
        public event Action<TechCostItemUIController> EventOnItemClick;

        public event Action EventOnCaptainIconClick;

        /// <summary>
        /// Carries the id of the prerequisite tech.
        /// </summary>
        public event Action<int> EventOnGoToPreTechButton;

        /// <summary>
        /// Reads the player context from the game manager again on each access, cast to the
        /// project's context type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
