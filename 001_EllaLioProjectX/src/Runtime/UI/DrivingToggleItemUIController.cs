/*
 * Drives one grand-faction toggle with an icon, name, progress bar and hint button. When the
 * toggle becomes selected, the faction is reported through EventOnToggleSelected.
 * SetToggleGranFaction stores the faction and gives only the USG faction a hint handler that shows
 * a tip. SetToggleState switches both the visual state and whether the toggle can be used. Init
 * must run before selections are reported, since it attaches the value-change listener.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DrivingToggleItemUIController : UIControllerBase
    {

        /* Data */
        public GrandFaction m_grandFaction;



        /* Component */
        [AutoBind("./")]
        public ToggleEx GranFactionToggle;
        [AutoBind("./")]
        public CommonUIStateController GranFactionToggleStateCtrl;
        [AutoBind("./IconImage")]
        public Image GrandFactionIconImage;
        [AutoBind("./ProgressBarImage")]
        public Image ProgressBarImage;
        [AutoBind("./CountryNameText")]
        public Text NameText;
        [AutoBind("./PercentageText")]
        public Text ValueText;
        [AutoBind("./Image")]
        public ButtonEx m_hintButton;


        public void Init()
        {
            GranFactionToggle.onValueChanged.AddListener(OnToggleValueChange);
        }

        public void SetToggleGranFaction(GrandFaction faction)
        {
            m_grandFaction = faction;
            // Clearing the listeners first keeps repeated calls from stacking tip handlers.
            // Factions other than USG leave the hint button's listeners untouched.
            if (m_grandFaction == GrandFaction.GrandFaction_USG)
            {
                m_hintButton.onClick.RemoveAllListeners();
                m_hintButton.onClick.AddListener(() => TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_FuncNotOpen)));
            }
        }
        public void SetToggleBasicInfo(Sprite sprite, string name)
        {
            GrandFactionIconImage.sprite = sprite;
            NameText.text = name;
        }

        /// <summary>
        /// One value feeds both the bar fill and the percentage text. For example, 0.25 gives a
        /// quarter-filled bar and text from ConvertFloatToPercentageString(0.25).
        /// </summary>
        public void SetProcessBar(float value)
        {
            ProgressBarImage.fillAmount = value;
            ValueText.text = StringFormatUtil.ConvertFloatToPercentageString(value);
        }

        protected void OnToggleValueChange(bool isSelected)
        {
            // Deselection raises nothing, so listeners see only newly selected factions.
            if (isSelected)
            {
                if (EventOnToggleSelected != null)
                {
                    EventOnToggleSelected(m_grandFaction);
                }
            }
        }

        public void SetToggleState(bool isEnable)
        {
            GranFactionToggleStateCtrl.SetToUIStateExtra(isEnable ? "normal" : "close");
            // Disabling the toggle component blocks user changes, while the "close" state only
            // changes how it looks.
            GranFactionToggle.enabled = isEnable;
        }

        public event Action<GrandFaction> EventOnToggleSelected;
    }
}
