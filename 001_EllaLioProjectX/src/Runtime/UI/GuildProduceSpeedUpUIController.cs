/*
 * Drives a panel for speeding up one guild production line: it shows the produced item's name, the
 * remaining time with a progress bar, and, for three speed-up tiers, the reduction text and
 * trade-money cost. A caller passes the line to UpdateSpeedUpPanelInfo, which fills every field
 * and stores the line; from then on Update refreshes the time text and bar each frame. The panel
 * performs no speed-up itself: the close and background buttons raise EventOnCloseButtonClick, and
 * the three item buttons raise EventOnSpeedUpItemClick with HighLevel, MidLevel or LowLevel,
 * leaving the action to subscribers.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildProduceSpeedUpUIController : UIControllerBase
    {
        // 加速部分 开始
        public event Action EventOnCloseButtonClick;
        public event Action<GuildProductionSpeedUpLevel> EventOnSpeedUpItemClick;

        /// <summary>
        /// Bound to the panel's own root object, unlike the other fields, which sit under child
        /// paths.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIStateCtrl;
        [AutoBind("./DetailPanel/NameText", AutoBindAttribute.InitState.NotInit)]
        public Text NameText;
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx CloseButton;
        [AutoBind("./BlackBGImage", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx BGButton;
        [AutoBind("./DetailPanel/SpeedUpBarImage02", AutoBindAttribute.InitState.NotInit)]
        public Image ProcessBar;
        [AutoBind("./DetailPanel/TimeTitleText/PlantText", AutoBindAttribute.InitState.NotInit)]
        public Text RestTimeText;
        [AutoBind("./DetailPanel/ItemGroup/Item00/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text MoneyText_1;
        [AutoBind("./DetailPanel/ItemGroup/Item01/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text MoneyText_2;
        [AutoBind("./DetailPanel/ItemGroup/Item02/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text MoneyText_3;
        [AutoBind("./DetailPanel/ItemGroup/Item00/SpeedUpText", AutoBindAttribute.InitState.NotInit)]
        public Text EffectDescText_1;
        [AutoBind("./DetailPanel/ItemGroup/Item01/SpeedUpText", AutoBindAttribute.InitState.NotInit)]
        public Text EffectDescText_2;
        [AutoBind("./DetailPanel/ItemGroup/Item02/SpeedUpText", AutoBindAttribute.InitState.NotInit)]
        public Text EffectDescText_3;
        [AutoBind("./DetailPanel/ItemGroup/Item00/IconButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx SpeedUpButton_1;
        [AutoBind("./DetailPanel/ItemGroup/Item01/ValueText/IconButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx SpeedUpButton_2;
        [AutoBind("./DetailPanel/ItemGroup/Item02/ValueText/IconButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx SpeedUpButton_3;
        // 加速部分 结束

        // 加速部分 开始
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already in place while the base completion
            // logic runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // 加速部分
            SetButtonClickListener("CloseButton", OnCloseButtonClick);
            // Clicking the dark background closes the panel exactly as the close button does.
            SetButtonClickListener("BGButton", OnCloseButtonClick);
            // Slot 1 maps to HighLevel, slot 2 to MidLevel and slot 3 to LowLevel, matching the
            // texts filled in UpdateSpeedUpPanelInfo.
            SetButtonClickListener("SpeedUpButton_1", OnSpeedUpItemClick_1); // 按钮1
            SetButtonClickListener("SpeedUpButton_2", OnSpeedUpItemClick_2); // 按钮2
            SetButtonClickListener("SpeedUpButton_3", OnSpeedUpItemClick_3); // 按钮3
        }

        public void Update()
        {
            // Stays idle until UpdateSpeedUpPanelInfo has stored a line.
            if (m_currLineInfo != null)
            {
                // update time text.
                var restTime = m_currLineInfo.GetProductionRestTime(this.PlayerCtx.GetCurrServerTime());
                RestTimeText.text = StringFormatUtil.ConvertTimpSpanToString(restTime);

                // update bar.
                var totalTime = m_currLineInfo.m_endTime - m_currLineInfo.m_startTime;
                // The bar shows the elapsed share of the run: with 3600 seconds in total and 900
                // left, fillAmount is 1 - 900/3600 = 0.75.
                ProcessBar.fillAmount = 1.0f - (float)(restTime.TotalSeconds / totalTime.TotalSeconds);
            }
        }

        /// <summary>
        /// Set only by UpdateSpeedUpPanelInfo and read each frame by Update.
        /// </summary>
        GuildProductionLineInfo m_currLineInfo;
        public void UpdateSpeedUpPanelInfo(GuildProductionLineInfo lineInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_currLineInfo = lineInfo;
            // The line's template id selects a config entry whose ProductId and ProduceCategory
            // supply the displayed name.
            var monsterType = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(lineInfo.m_productionTempleteId);
            NameText.text = ChatUIHelper.GetStoreItemName(monsterType.ProductId, monsterType.ProduceCategory);

            // update time text.
            var restTime = lineInfo.GetProductionRestTime(this.PlayerCtx.GetCurrServerTime());
            RestTimeText.text = StringFormatUtil.ConvertTimpSpanToString(restTime);

            // update bar.
            var totalTime = lineInfo.m_endTime - lineInfo.m_startTime;
            ProcessBar.fillAmount = 1.0f - (float)(restTime.TotalSeconds / totalTime.TotalSeconds);

            // update speed up effect.
            EffectDescText_1.text = GetSpeedUpEffectDescByLevel(GuildProductionSpeedUpLevel.HighLevel);
            EffectDescText_2.text = GetSpeedUpEffectDescByLevel(GuildProductionSpeedUpLevel.MidLevel);
            EffectDescText_3.text = GetSpeedUpEffectDescByLevel(GuildProductionSpeedUpLevel.LowLevel);

            // update speed up cost.
            MoneyText_1.text = CommonLogicUtil.GetTradeMoneyCostByGuildProductionSpeedUpLevel((int)GuildProductionSpeedUpLevel.HighLevel).ToString();
            MoneyText_2.text = CommonLogicUtil.GetTradeMoneyCostByGuildProductionSpeedUpLevel((int)GuildProductionSpeedUpLevel.MidLevel).ToString();
            MoneyText_3.text = CommonLogicUtil.GetTradeMoneyCostByGuildProductionSpeedUpLevel((int)GuildProductionSpeedUpLevel.LowLevel).ToString();
        }

        string GetSpeedUpEffectDescByLevel(GuildProductionSpeedUpLevel level)
        {
            var timeReduce = CommonLogicUtil.GetTimeReduceByGuildProductionSpeedUpLevel((int)level);
            // The tier's reduction is divided by 3600 before being put into the localized format,
            // so a reduction of 7200 is shown as 2.
            return string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildProduceSpeedUpTime), timeReduce / 3600);
        }

        void OnSpeedUpItemClick_1(UIControllerBase ctrl)
        {
            var controller = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            // With no subscriber the click does nothing; with one, only the tier is passed on, not
            // the clicked control.
            if (EventOnSpeedUpItemClick != null)
            {
                EventOnSpeedUpItemClick(GuildProductionSpeedUpLevel.HighLevel);
            }
        }

        void OnSpeedUpItemClick_2(UIControllerBase ctrl)
        {
            var controller = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (EventOnSpeedUpItemClick != null)
            {
                EventOnSpeedUpItemClick(GuildProductionSpeedUpLevel.MidLevel);
            }
        }

        void OnSpeedUpItemClick_3(UIControllerBase ctrl)
        {
            var controller = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (EventOnSpeedUpItemClick != null)
            {
                EventOnSpeedUpItemClick(GuildProductionSpeedUpLevel.LowLevel);
            }
        }

        /// <summary>
        /// Shared by the close button and the background button.
        /// </summary>
        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick();
            }
        }
        // 加速部分 结束
        ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // The as cast returns null when the game manager's context is not a
                // ProjectXPlayerContext.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
