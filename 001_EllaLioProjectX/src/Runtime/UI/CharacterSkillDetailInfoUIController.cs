/*
 * Displays one passive skill's detail panel and reports its button clicks as events to the owning
 * task, which fetches the data and calls the setters. The panel has three layers, each with its
 * own state controller. The detail itself is switched between "Normal" and "Full" by SetPanelMode.
 * The condition tips window and the every-level effect panel are both forced closed at binding,
 * then opened by UpdateTipsWindow and ShowSkillEveryLevelEffectInfoPanel. The condition rows, cost
 * and learn button get "Meet"/"NotMeet" or "Normal"/"Gray" looks, set here by comparing current
 * and needed values except where a flag is passed in. Effect rows are clones of a hidden template,
 * created on demand and reused.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The detail panel of one passive skill: name, icon, description, the effect of the current
    /// and next level (or the last level when full), the learning conditions with their tips
    /// window, the cost in bind money and the list of every level's effect.
    /// </summary>
    public class CharacterSkillDetailInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Root controller whose "Show" and "Close" states make up the window process.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;
        /// <summary>
        /// Its "Normal" and "Full" states decide which level, effect, condition and cost parts are
        /// visible.
        /// </summary>
        [AutoBind("./Detail", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelModeStateCtrl;
        [AutoBind("./Detail/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_closeButton;
        [AutoBind("./Detail/SkillItem/BgImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_skillBgStateCtrl;
        [AutoBind("./Detail/SkillItem/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_skillIconImage;
        /// <summary>
        /// PlaySkillUpgradeEffect sets this controller's "Show" state.
        /// </summary>
        [AutoBind("./Detail/SkillItem/UpgradeEffect", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_skillUpgradeEffectStateCtrl;
        [AutoBind("./Detail/SkillNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_skillNameText;
        [AutoBind("./Detail/SkillDescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_skillDescText;
        [AutoBind("./Detail/DetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_detailButton;

        [AutoBind("./Detail/Level/CurrLevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_currLevelText;
        [AutoBind("./Detail/Level/NextLevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nextLevelText;
        [AutoBind("./Detail/Effect/CurrEffectText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_currEffectText;
        [AutoBind("./Detail/Effect/NextEffectText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nextEffectText;

        [AutoBind("./Detail/Condition/TipsButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_tipsButton;
        [AutoBind("./Detail/Condition/PreSkill", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_preSkillCondStateCtrl;
        [AutoBind("./Detail/Condition/PreSkill/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_preSkillIconImage;
        [AutoBind("./Detail/Condition/PreSkill/LevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_preSkillLevelText;
        [AutoBind("./Detail/Condition/Character", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_characterCondStateCtrl;
        [AutoBind("./Detail/Condition/Character/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_characterIconImage;
        [AutoBind("./Detail/Condition/Character/LevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_characterLevelText;
        [AutoBind("./Detail/Condition/Property", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_propertyCondStateCtrl;
        [AutoBind("./Detail/Condition/Property/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_propertyIconImage;
        [AutoBind("./Detail/Condition/Property/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_propertyValueText;

        [AutoBind("./Detail/Cost/BindMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_ownBindMoneyText;
        [AutoBind("./Detail/Cost/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_costBindMoneyText;
        /// <summary>
        /// Bound to the same CostText object as the text above: the text holds the cost, and this
        /// state shows whether the money is enough.
        /// </summary>
        [AutoBind("./Detail/Cost/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_costStateCtrl;
        [AutoBind("./Detail/LearnButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_learnButton;
        /// <summary>
        /// Bound to the same LearnButton object as the button above, giving it its "Normal" or
        /// "Gray" look.
        /// </summary>
        [AutoBind("./Detail/LearnButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_learnButtonStateCtrl;

        /// <summary>
        /// Closed at binding; the three condition rows inside it have their own Meet/NotMeet
        /// states.
        /// </summary>
        [AutoBind("./TipsWindow", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_tipsWindowStateCtrl;
        [AutoBind("./TipsWindow/PreSkill", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_preSkillTipStateCtrl;
        [AutoBind("./TipsWindow/PreSkill/DescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_preSkillTipText;
        [AutoBind("./TipsWindow/PreSkill/GoButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_preSkillTipGoButton;
        [AutoBind("./TipsWindow/Character", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_characterLevelTipStateCtrl;
        [AutoBind("./TipsWindow/Character/DescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_characterLevelTipText;
        [AutoBind("./TipsWindow/Property", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_propertyTipStateCtrl;
        [AutoBind("./TipsWindow/Property/DescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_propertyTipText;
        [AutoBind("./TipsWindow/Property/GoButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_prePropPointTipGoButton;

        [AutoBind("./EffectDetailPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_effectDetailPanelStateCtrl;
        [AutoBind("./EffectDetailPanel/BgButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_effectDetailPanelBgButton;
        [AutoBind("./EffectDetailPanel/Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_effectItemRoot;
        /// <summary>
        /// Kept inactive after binding, so clones made from it start inactive and are switched on
        /// when filled.
        /// </summary>
        [AutoBind("./EffectDetailPanel/Scroll View/Viewport/Content/EffectItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_effectItemTemplate;

        public event Action EventOnTipsButtonClick;
        public event Action EventOnCloseButtonClick;
        public event Action EventOnPreSkillTipGoButtonClick;
        public event Action EventOnPrePropPointTipGoButtonClick;
        public event Action EventOnDetailButtonClick;
        public event Action EventOnLearnButtonClick;
        public event Action EventOnEffectDetailPanelBgClick;

        /// <summary>
        /// Clones of the effect-row template in display order; the list only grows, and unused rows
        /// are hidden.
        /// </summary>
        private readonly List<GameObject> m_effectItemList = new List<GameObject>();

        /// <summary>
        /// State names shared by the panel's controllers; they must match the state names those
        /// controllers know.
        /// </summary>
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        private const string StateNormal = "Normal";
        private const string StateFull = "Full";
        private const string StateMeet = "Meet";
        private const string StateNotMeet = "NotMeet";
        private const string StateGray = "Gray";

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Each button forwards to one event, which is checked for null on every click.
            m_closeButton.onClick.AddListener(() => { if (EventOnCloseButtonClick != null) EventOnCloseButtonClick(); });
            m_tipsButton.onClick.AddListener(() => { if (EventOnTipsButtonClick != null) EventOnTipsButtonClick(); });
            m_preSkillTipGoButton.onClick.AddListener(() => { if (EventOnPreSkillTipGoButtonClick != null) EventOnPreSkillTipGoButtonClick(); });
            m_prePropPointTipGoButton.onClick.AddListener(() => { if (EventOnPrePropPointTipGoButtonClick != null) EventOnPrePropPointTipGoButtonClick(); });
            m_detailButton.onClick.AddListener(() => { if (EventOnDetailButtonClick != null) EventOnDetailButtonClick(); });
            m_learnButton.onClick.AddListener(() => { if (EventOnLearnButtonClick != null) EventOnLearnButtonClick(); });
            m_effectDetailPanelBgButton.onClick.AddListener(() => { if (EventOnEffectDetailPanelBgClick != null) EventOnEffectDetailPanelBgClick(); });
            // The tips window and the effect panel start closed whatever state the objects were
            // saved in.
            m_tipsWindowStateCtrl.SetToUIStateExtra(StateClose, true, false);
            m_effectDetailPanelStateCtrl.SetToUIStateExtra(StateClose, true, false);
            // Hidden so the template, which sits under the content root, never shows as a row of
            // its own.
            m_effectItemTemplate.SetActive(false);
        }

        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(m_panelStateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// Full level shows the last level alone, without next level, conditions and cost.
        /// </summary>
        public void SetPanelMode(bool isFullLevel)
        {
            m_panelModeStateCtrl.SetToUIStateExtra(isFullLevel ? StateFull : StateNormal, false, true);
        }

        public void SetSkillName(string name)
        {
            m_skillNameText.text = name;
        }

        public void SetSkillDesc(string desc)
        {
            m_skillDescText.text = desc;
        }

        public void SetSkillIcon(Sprite icon)
        {
            m_skillIconImage.sprite = icon;
        }

        /// <summary>
        /// The frame behind the icon follows the skill's grade ("Grade1", "Grade2" ...).
        /// </summary>
        public void SetSkillBgState(int grade)
        {
            // Example: grade 2 selects the "Grade2" state; the grade is not range-checked here.
            m_skillBgStateCtrl.SetToUIStateExtra("Grade" + grade, false, true);
        }

        public void SetSkillLevelForNotFull(int currLevel, int nextLevel)
        {
            m_currLevelText.text = currLevel.ToString();
            m_nextLevelText.text = nextLevel.ToString();
        }

        public void SetSkillLevelForFull(int currLevel)
        {
            // The next-level text is not cleared; the full-mode state hides that part.
            m_currLevelText.text = currLevel.ToString();
        }

        public void SetSkillEffectForNotFull(string currEffect, string nextEffect)
        {
            m_currEffectText.text = currEffect;
            m_nextEffectText.text = nextEffect;
        }

        public void SetSkillEffectForFull(string currEffect)
        {
            m_currEffectText.text = currEffect;
        }

        public void UpdateMoneyInfo(ulong bindMoney)
        {
            // The owned amount is shortened by the shared unit formatter instead of being shown in
            // full.
            m_ownBindMoneyText.text = StringFormatUtil.ConvertCountToUnitString(bindMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
        }

        /// <summary>
        /// A needed level of 0 means the skill has no prerequisite: the condition is shown as met.
        /// </summary>
        public void SetPreSkillCondition(Sprite icon, int needLevel, bool isMeet)
        {
            m_preSkillIconImage.sprite = icon;
            // A null icon hides the image instead of showing an empty sprite.
            m_preSkillIconImage.gameObject.SetActive(icon != null);
            // The needed level is shown even when it is 0, and whether the row counts as met comes
            // only from isMeet; no levels are compared here.
            m_preSkillLevelText.text = needLevel.ToString();
            m_preSkillCondStateCtrl.SetToUIStateExtra(isMeet ? StateMeet : StateNotMeet, false, true);
        }

        public void SetCharacterCondition(Sprite icon, int currLevel, int needLevel)
        {
            m_characterIconImage.sprite = icon;
            m_characterLevelText.text = needLevel.ToString();
            // Met when the current level reaches the need: 30 against 30 is met, 29 against 30 is
            // not.
            m_characterCondStateCtrl.SetToUIStateExtra(currLevel >= needLevel ? StateMeet : StateNotMeet, false, true);
        }

        public void SetPropertyCondition(Sprite icon, int currPoint, int needPoint)
        {
            m_propertyIconImage.sprite = icon;
            // Example: 12 of 20 points shows "12/20" with the NotMeet look.
            m_propertyValueText.text = string.Format("{0}/{1}", currPoint, needPoint);
            m_propertyCondStateCtrl.SetToUIStateExtra(currPoint >= needPoint ? StateMeet : StateNotMeet, false, true);
        }

        public void SetCostBindCurrencyForNotFull(int cost)
        {
            // A negative cost is raised to 0 before the cast, because casting a negative int to
            // ulong would wrap to a huge number.
            m_costBindMoneyText.text = StringFormatUtil.ConvertCountToUnitString((ulong)Math.Max(cost, 0), DigitFormatUtil.DigitFormatType.Abbreviation);
        }

        /// <summary>
        /// The learn button greys out when the conditions are not met; the cost turns to its
        /// "NotMeet" look when the money is short. The button stays clickable so the task can say why.
        /// </summary>
        public void SetUpgradeButtonUIState(bool isCanUpgrade, bool isHaveEnoughMoney)
        {
            // Example: conditions met but money short gives the button "Gray" and the cost
            // "NotMeet"; money enough but conditions unmet greys only the button and leaves the
            // cost at "Meet".
            m_learnButtonStateCtrl.SetToUIStateExtra(isCanUpgrade && isHaveEnoughMoney ? StateNormal : StateGray, false, true);
            m_costStateCtrl.SetToUIStateExtra(isHaveEnoughMoney ? StateMeet : StateNotMeet, false, true);
        }

        public void UpdateTipsWindow(bool isShow)
        {
            // Only opens or closes the window; the three row texts come from the three
            // Update...CondTipWindowInfo methods.
            m_tipsWindowStateCtrl.SetToUIStateExtra(isShow ? StateShow : StateClose, false, true);
        }

        public void UpdatePreSkillCondTipWindowInfo(string preSkillName, int currLevel, int needLevel)
        {
            // Example: current 2 of a needed 3 shows the skill name followed by "2/3", in the
            // NotMeet look.
            m_preSkillTipText.text = string.Format("{0} {1}/{2}", preSkillName, currLevel, needLevel);
            m_preSkillTipStateCtrl.SetToUIStateExtra(currLevel >= needLevel ? StateMeet : StateNotMeet, false, true);
        }

        public void UpdateCharacterLevelCondTipWindowInfo(int currLevel, int needLevel)
        {
            m_characterLevelTipText.text = string.Format("{0}/{1}", currLevel, needLevel);
            m_characterLevelTipStateCtrl.SetToUIStateExtra(currLevel >= needLevel ? StateMeet : StateNotMeet, false, true);
        }

        public void UpdatePropertyCondTipWindowInfo(PropertyCategory category, int currPoint, int needPoint)
        {
            // The category's display name comes from the shared formatter.
            m_propertyTipText.text = string.Format("{0} {1}/{2}", StringFormatUtil.GetNameForPropertyCategory(category), currPoint, needPoint);
            m_propertyTipStateCtrl.SetToUIStateExtra(currPoint >= needPoint ? StateMeet : StateNotMeet, false, true);
        }

        /// <summary>
        /// Lists the effect of every level of the skill (the first property of each level's buff),
        /// marking the rows up to the current level as learned. Hiding passes a null skill.
        /// </summary>
        public void ShowSkillEveryLevelEffectInfoPanel(bool isShow, ConfigDataPassiveSkillInfo skillInfo, int currLevel)
        {
            // Hiding, or showing with a null skill, skips the rows and only switches the panel
            // state, so the last skill's rows stay as they were.
            if (isShow && skillInfo != null)
            {
                // One row for each configured level id, in list order; row i shows level i + 1.
                int count = skillInfo.LevelInfoIdList.Count;
                for (int i = 0; i < count; i++)
                {
                    GameObject item = GetEffectItem(i);
                    item.SetActive(true);
                    ConfigDataPassiveSkillLevelInfo levelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(skillInfo.LevelInfoIdList[i]);
                    string effect = string.Empty;
                    // A missing level record, or a buff with no properties, leaves the effect
                    // empty; for example, that row reads "Lv.4" followed by two spaces.
                    if (levelInfo != null)
                    {
                        ConfigDataBufInfo bufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(levelInfo.BufId);
                        if (bufInfo != null && bufInfo.PropertiesList.Count > 0)
                        {
                            // Only the buff's first property is shown, even when it has more.
                            effect = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(bufInfo.PropertiesList[0].Id, bufInfo.PropertiesList[0].Value);
                        }
                    }
                    // The true argument also finds a Text on an inactive child.
                    Text text = item.GetComponentInChildren<Text>(true);
                    if (text != null)
                    {
                        text.text = string.Format("Lv.{0}  {1}", i + 1, effect);
                    }
                    CommonUIStateController itemState = item.GetComponent<CommonUIStateController>();
                    if (itemState != null)
                    {
                        // Rows below currLevel count as learned: with currLevel 3, the rows for
                        // levels 1 to 3 get "Meet" and the rest get "Normal".
                        itemState.SetToUIStateExtra(i < currLevel ? StateMeet : StateNormal, false, true);
                    }
                }
                // Rows left over from a skill with more levels are hidden; for example, 5 levels
                // after an 8-level skill hides rows 5 to 7.
                for (int i = count; i < m_effectItemList.Count; i++)
                {
                    m_effectItemList[i].SetActive(false);
                }
            }
            // Set after the rows are filled, so the panel opens showing the current content.
            m_effectDetailPanelStateCtrl.SetToUIStateExtra(isShow ? StateShow : StateClose, false, true);
        }

        public void PlaySkillUpgradeEffect()
        {
            m_skillUpgradeEffectStateCtrl.SetToUIStateExtra(StateShow, false, true);
        }

        private GameObject GetEffectItem(int index)
        {
            // Creates clones under the content root until the index exists; asking for index 4
            // with 2 rows made adds 3. The clones keep the template's inactive state until the
            // caller activates them.
            while (m_effectItemList.Count <= index)
            {
                GameObject item = UnityEngine.Object.Instantiate(m_effectItemTemplate, m_effectItemRoot.transform, false);
                m_effectItemList.Add(item);
            }
            return m_effectItemList[index];
        }
    }
}
