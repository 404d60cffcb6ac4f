/*
 * Drives the brush-info legend panel of a star map. It fills a dropdown with localized brush names
 * from config and keeps a list of brush types indexed the same way as the options. Selecting a
 * brush switches the legend controller to the matching UI state and refreshes the tip text. User
 * picks in the dropdown are raised through EventOnBrushTypeChanged. A change made from code
 * through SetBrushType sets a flag so the dropdown's own callback is absorbed instead of being
 * raised again. OnBindFiledsCompleted must run before SetBrushType, because it fills the type list
 * that SetBrushType indexes.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapForStarfieldBrushInfoUIController: EllaLio.ZendaNex.Runtime.UI.UIControllerBase
    {
        protected override void OnBindFiledsCompleted()
        {
            m_brushTypeSelectedDropdown.onValueChanged.AddListener(OnBrushTypeChanged);
            m_tipOpenButton.onClick.AddListener(OnTipInfoOpenButtonClick);
            m_tipBGButton.onClick.AddListener(OnTipInfoBGButtonClick);

            var brushInfo = ConfigDataLoader.GetAllConfigDataGEBrushInfo();
            var stringList = new List<string>();

            // The option text and the brush type are appended in the same iteration, so dropdown
            // option i always maps to m_brushTypeList[i].
            foreach (var pair in brushInfo)
            {
                var brushInfoInstance = pair.Value;
                var brushInfoStringLocalized = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(brushInfoInstance.NameStrKey);
                stringList.Add(brushInfoStringLocalized);

                m_brushTypeList.Add((GEBrushType)pair.Key);
            }
            // All names are appended at once, after the loop, in config iteration order.
            m_brushTypeSelectedDropdown.AddOptions(stringList);
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void HideDropDownList()
        {
            m_brushTypeSelectedDropdown.Hide();
        }

        public void SetBrushType(GEBrushType brushType, bool isOnlyUpdateUI = false)
        {
            // Reads the current type through the dropdown index, so this needs the type list to be
            // filled already.
            var curBrushType = m_brushTypeList[m_brushTypeSelectedDropdown.value];
            if (curBrushType != brushType)
            {
                // Setting the dropdown value from code fires onValueChanged when the value
                // differs, so the flag tells OnBrushTypeChanged to swallow that one callback.
                m_ignoreBrushTypeChangedEvent = true;
                m_brushTypeSelectedDropdown.value = m_brushTypeList.IndexOf(brushType);
            }

            var brushInfo = ConfigDataLoader.GetConfigDataGEBrushInfo((int)brushType);
            // Each case selects a legend layout. A type without a case keeps whatever legend state
            // was shown before.
            switch (brushType)
            {
                // These three brushes share the gradual-color legend, which also needs its left
                // and right labels and color stops filled from config.
                case GEBrushType.GEBrushType_ExplodedShipCount:
                case GEBrushType.GEBrushType_SignalLevel:
                case GEBrushType.GEBrushType_QuestPoolCount:
                    {
                        m_legendUICtrl.SetToUIStateExtra(GradualColorLegendUIStateName, false, false, null);
                        var hintLegendDes = GetGradualLegendTextInfoFromBrushInfo(brushInfo);
                        m_gradualLegendLeftText.text = hintLegendDes.Key;
                        m_gradualLegendRightText.text = hintLegendDes.Value;
                        SetGradualColorByBrushInfo(brushInfo);
                    }
                    break;
                case GEBrushType.GEBrushType_InfectProgress:
                    {
                        m_legendUICtrl.SetToUIStateExtra(InfectLegendUIStateName, false, false, null);
                    }
                    break;
                case GEBrushType.GEBrushType_SecurityLevel:
                    {
                        m_legendUICtrl.SetToUIStateExtra(SecurityLevelLegendUIStateName, false, false, null);
                    }
                    break;
                case GEBrushType.GEBrushType_GuildBattleState:
                    {
                        m_legendUICtrl.SetToUIStateExtra(GuildBattleStateUIStateName, false, false, null);
                    }
                    break;
                case GEBrushType.GEBrushType_MineralTypeDistribution:
                    {
                        m_legendUICtrl.SetToUIStateExtra(MineralTypeLegendUIStateName, false, false, null);
                    }
                    break;
                case GEBrushType.GEBrushType_WormHoleDistribution:
                    {
                        m_legendUICtrl.SetToUIStateExtra(WormholeLegendUIStateName, false, false, null);
                    }
                    break;
                case GEBrushType.GEBrushType_PlayerSovereign:
                case GEBrushType.GEBrushType_Sovereign:
                case GEBrushType.GEBrushType_AllianceSovereign:
                    {
                        m_legendUICtrl.SetToUIStateExtra(TextLegendUIStateName, false, false, null);
                    }
                    break;
                default:
                    break;
            }
            var tipDesc = StringTableProvider.GetStringInDefaultStringTable(brushInfo.DescStrKey);
            m_tipInfoText.text = tipDesc;
            // The tip panel is forced closed on every brush change, even when the tip text is the
            // same.
            m_tipInfoStateCtrl.SetToUIStateExtra("Close", true, true, null);
            // The info button is hidden when the brush has no description, so an empty tip can
            // never be opened.
            if (!string.IsNullOrEmpty(tipDesc))
            {
                m_tipOpenButton.gameObject.SetActive(true);
            }
            else
            {
                m_tipOpenButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only the dropdown's interactivity changes, and the current selection stays as it is.
        /// </summary>
        public void EnableToggles(bool isEnable)
        {
            m_brushTypeSelectedDropdown.interactable = isEnable;
        }
        /// <summary>
        /// Returns the left label as Key and the right label as Value. An empty or null string key
        /// gives an empty label without a string-table lookup.
        /// </summary>
        public KeyValuePair<string, string> GetGradualLegendTextInfoFromBrushInfo(ConfigDataGEBrushInfo brushInfo)
        {
            string leftText = string.Empty;
            if(!string.IsNullOrEmpty(brushInfo.GradualLegendLeftInfoStrKey))
            {
                leftText = GameManager.Instance.StringTableManager.
                    GetStringInDefaultStringTable(brushInfo.GradualLegendLeftInfoStrKey);
            }
            string rightText = string.Empty;
            if (!string.IsNullOrEmpty(brushInfo.GradualLegendRightInfoStrKey))
            {
                rightText = GameManager.Instance.StringTableManager.
                    GetStringInDefaultStringTable(brushInfo.GradualLegendRightInfoStrKey);
            }
            return new KeyValuePair<string, string>(leftText, rightText);
        }

        /// <summary>
        /// Builds the color stops in config order. Each stop pairs its GradualRatio with the parsed
        /// HTML color string, and a string that does not parse becomes white.
        /// </summary>
        private void SetGradualColorByBrushInfo(ConfigDataGEBrushInfo brushInfo)
        {
            var infoList = new List<KeyValuePair<float, Color>>();
            foreach (var item in brushInfo.GradualLegendColorElementList)
            {
                Color color;
                if(!ColorUtility.TryParseHtmlString(item.GradualColor, out color))
                {
                    color = Color.white;
                }
                infoList.Add(new KeyValuePair<float, Color>(item.GradualRatio, color));
            }
            m_gradualEffectCtrl.SetUIGradualColorList(infoList);
        }

        public RectTransform GetRectTransformByBrushType(GEBrushType brushType)
        {
            // try get rectTransform from toggle object
            int childIndex = m_brushTypeList.IndexOf(brushType) + 1;
            // Inactive children are not searched, so a ScrollRect is normally found only while the
            // dropdown list is open, and null is returned otherwise.
            var scrollRect = m_brushTypeSelectedDropdown.GetComponentInChildren<ScrollRect>(false);
            var scrollContent = scrollRect != null ? scrollRect.content : null;
            // Child 0 of the scroll content is skipped, so brush index 2 maps to child 3. A type
            // not in the list gives IndexOf -1, so childIndex is 0 and the method returns null.
            if (scrollContent != null && childIndex > 0 && scrollContent.childCount >= childIndex)
                return scrollContent.GetChild(childIndex) as RectTransform;
            return null;
        }

        public override void Clear()
        {
            // Subscribers are dropped before the base cleanup so a stale listener cannot be called
            // after the controller is cleared.
            EventOnBrushTypeChanged = null;
            base.Clear();
        }

        private void OnBrushTypeChanged(int brushIndex)
        {
            // If the flag is set, the callback came from SetBrushType. It is not raised, and the
            // flag is reset so that the next user change is reported again.
            if (EventOnBrushTypeChanged != null && !m_ignoreBrushTypeChangedEvent)
                EventOnBrushTypeChanged(m_brushTypeList[brushIndex]);
            else if (m_ignoreBrushTypeChangedEvent)
                m_ignoreBrushTypeChangedEvent = false;
        }

        private void OnTipInfoOpenButtonClick()
        {
            // "Show" and "Close" are state names of the tip panel's state controller.
            m_tipInfoStateCtrl.SetToUIStateExtra("Show", false, true, null);
        }

        private void OnTipInfoBGButtonClick()
        {
            m_tipInfoStateCtrl.SetToUIStateExtra("Close", false, true, null);
        }

        #region UI

        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_legendUICtrl;
        [AutoBind("./RightButtonDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown m_brushTypeSelectedDropdown;
        [AutoBind("./NormalTextDesc/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_textLegendInfoText;
        [AutoBind("./GradualColor/Image", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIEffectGradual m_gradualEffectCtrl;
        [AutoBind("./GradualColor/LeftText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_gradualLegendLeftText;
        [AutoBind("./GradualColor/RightText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_gradualLegendRightText;

        [AutoBind("./TextBgImage/TextCloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tipBGButton;

        [AutoBind("./InfoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tipOpenButton;
        [AutoBind("./TextBgImage/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_tipInfoText;
        [AutoBind("./TextBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_tipInfoStateCtrl;
        #endregion

        /// <summary>
        /// These are state names handed to m_legendUICtrl, one for each legend layout chosen in
        /// SetBrushType.
        /// </summary>
        private const string TextLegendUIStateName = "NormalTextDesc";
        private const string SecurityLevelLegendUIStateName = "SecurityLevel";
        private const string MineralTypeLegendUIStateName = "MineralType";
        private const string WormholeLegendUIStateName = "Wormhole";
        private const string GradualColorLegendUIStateName = "GradualColor";
        private const string InfectLegendUIStateName = "Infect";
        private const string GuildBattleStateUIStateName = "FightGroup";

        public event Action<GEBrushType> EventOnBrushTypeChanged;
        public event Action EventOnTipClick;
        /// <summary>
        /// Filled once in OnBindFiledsCompleted and used to convert between dropdown indices and
        /// brush types in both directions.
        /// </summary>
        private List<GEBrushType> m_brushTypeList = new List<GEBrushType>();
        /// <summary>
        /// Set only by SetBrushType and cleared by the next OnBrushTypeChanged callback.
        /// </summary>
        private bool m_ignoreBrushTypeChangedEvent = false;
    }
}
