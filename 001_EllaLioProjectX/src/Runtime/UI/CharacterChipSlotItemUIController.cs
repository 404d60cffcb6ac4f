/*
 * Drives a single chip slot cell. It stores the slot index and chip config, sets the sub-rank and
 * slot-state visuals, assigns the icon and rank sprites, and reports clicks by raising
 * EventOnChipSlotButtonClick with the stored slot index. Clicks carry a meaningful index only
 * after SetChipSlotInfo has run, and Clear removes every subscriber before the base cleanup.
 */
using EllaLio.ConfigData;

using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterChipSlotItemUIController : UIControllerBase
    {
        #region Fileds
        /// <summary>
        /// Index sent to click subscribers; set by SetChipSlotInfo.
        /// </summary>
        private int m_chipSlotIndex;
        /// <summary>
        /// Null means the slot holds no chip, which leads to the Empty sub-rank and to the Add or
        /// Empty slot state.
        /// </summary>
        private ConfigDataCharChipInfo m_chipConfInfo;
        [AutoBind("./Quality", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_chipSubRankCtrl;

        [AutoBind("./ItemState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_chipSlotIconCtrl;

        [AutoBind("./ItemState/ItemIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_chipIconImage;

        [AutoBind("./ItemState/RankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_rankImage;

        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_chipSlotButton;

        [AutoBind("./EffectGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_effctCtrl;
		
        #endregion

        #region Event Handlers

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Hooks the slot's own button by field name once the bindings are in place.
            this.SetButtonClickListener("m_chipSlotButton", OnChipSlotButtonClick);
        }

        public void ShowSetEffect()
        {
            this.m_effctCtrl.SetToUIStateExtra("Show", false, true, null);
        }

        public void SetChipSlotInfo(int chipSlotIndex, ConfigDataCharChipInfo chipConfInfo, bool isLocked, bool canEuiped, Sprite iconRes, Sprite rankIcon)
        {
            this.m_chipSlotIndex = chipSlotIndex;
            this.m_chipConfInfo = chipConfInfo;

            // Order matters here. The sub-rank state is set first, and a locked slot then
            // overrides it with Empty.
            SetUIEffectForChipSlotInfo();

            SetUIEffectForChipSlotState(isLocked, canEuiped);

            this.m_chipIconImage.sprite = iconRes;
            this.m_rankImage.sprite = rankIcon;
        }

        private void SetUIEffectForChipSlotInfo()
        {
            if (m_chipConfInfo == null)
            {
                m_chipSubRankCtrl.SetToUIStateExtra("Empty", false, true, null);
                return;
            }

            m_chipSubRankCtrl.SetToUIStateExtra(StringFormatUtil.GetSubRankStateNameByType(m_chipConfInfo.SubRank), false, true, null);

        }

        /// <summary>
        /// Locked takes priority over everything else. Otherwise a missing chip shows Add when
        /// equipping is possible and Empty when it is not, and a present chip shows Equipped. For
        /// example, an unlocked slot with no chip and canEquiped false gives Empty.
        /// </summary>
        private void SetUIEffectForChipSlotState(bool isLock, bool canEquiped)
        {
            if (isLock)
            {
                m_chipSubRankCtrl.SetToUIStateExtra("Empty", false, false, null);
                m_chipSlotIconCtrl.SetToUIStateExtra("Locked", false, false, null);
            }
            else
            {
                if (m_chipConfInfo == null)
                {
                    if (canEquiped)
                    {
                        m_chipSlotIconCtrl.SetToUIStateExtra("Add", false, false, null);
                    }
                    else {
                        m_chipSlotIconCtrl.SetToUIStateExtra("Empty", false, false, null);
                    }
                }
                else
                {
                    m_chipSlotIconCtrl.SetToUIStateExtra("Equipped", false, false, null);
                }

            }

        }
        
        public void SetRecommendFlagState(bool val)
        {
           RecommendUIIStateCtr.SetToUIStateExtra(val ? "Show" : "Close", false, true, null);
        }

        public override void Clear()
        {
            // Subscribers are removed so a cleared cell no longer invokes old handlers.
            EventOnChipSlotButtonClick = null;
            base.Clear();
        }

        private void OnChipSlotButtonClick(UIControllerBase ctrl)
        {
            if (EventOnChipSlotButtonClick != null)
            {
                // Sends the stored slot index, not the controller itself.
                EventOnChipSlotButtonClick(m_chipSlotIndex);
            }
        }

        #endregion
        [AutoBind("./ItemState/BetterGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RecommendUIIStateCtr;
public event Action<int> EventOnChipSlotButtonClick;
    }
}
