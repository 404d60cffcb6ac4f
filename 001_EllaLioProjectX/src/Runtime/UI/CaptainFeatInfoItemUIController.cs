/*
 * Drives a single feat icon slot in a captain's feat list. SetCaptainFeatInfo records the feat id,
 * loads the icon from resDict using the config's icon path, and clears the useful highlight. Three
 * state controllers handle the visuals: the root shows select, unselect or disable, the icon shows
 * init or addition, and the art effect plays new or upgrade. Only SetFeatItemState stores the
 * logical state that IsSelected reports. SetSelectState changes only the visuals, so the two can
 * disagree.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainFeatInfoItemUIController : UIControllerBase
    {
        /// <summary>
        /// These states map one-to-one to the ItemState_ strings below.
        /// </summary>
        public enum FeatItemState{
            Select,
            Unselect,
            Disable
        }

        private const string ItemState_Select = "Select";
        private const string ItemState_Unselect = "Unselect";
        private const string ItemState_Disable = "Disable";
        private const string ItemState_New = "New";
        private const string ItemState_Upgrade = "Upgrade";

        private const string IconState_Init = "Init";
        private const string IconState_Addition = "Addition";

        [AutoBind(".")]
        public CommonUIStateController ItemStateCtrl;

        [AutoBind("./IconImage")]
        public CommonUIStateController IconStateCtrl;

        [AutoBind(".")]
        public ButtonEx ItemButton;

        [AutoBind("./IconImage")]
        public Image FeatIcon;

        [AutoBind("./ArtEffect")]
        public CommonUIStateController ArtEffectCtrl;

        [AutoBind("./UsefulEffect")]
        public GameObject UsefulEffect;

        /// <summary>
        /// The slot starts as Unselect, so IsSelected stays false until SetFeatItemState(Select) is
        /// called.
        /// </summary>
        FeatItemState m_itemState = FeatItemState.Unselect;

        #region Controller_Logic
 
        public int CaptainFeatId { get; private set; }

        public FeatItemState CurrFeatItemState
        {
            get { return m_itemState; }
        }

        public bool IsSelected
        {
            get { return m_itemState == FeatItemState.Select; }
        }

        public void SetCaptainFeatInfo(LBNpcCaptainFeats featInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            CaptainFeatId = featInfo.GetFeatsId();
            // The feat id is expected to have a config entry, because featConfig is used below
            // without a check.
            ConfigDataNpcCaptainFeatsInfo featConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(CaptainFeatId);
            string iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", featConfig.IconResPath);
            FeatIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconPath, true);
            // The highlight is cleared so that an earlier SetIsUseful(true) does not carry over
            // when the slot is reused for another feat.
            UsefulEffect.SetActive(false);
        }

        /// <summary>
        /// This changes only the visual state and leaves m_itemState untouched. It returns without
        /// doing anything while the slot itself is inactive; activeSelf does not look at parent
        /// objects.
        /// </summary>
        public void SetSelectState(bool isSelected)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            ItemStateCtrl.SetToUIStateExtra(isSelected ? ItemState_Select : ItemState_Unselect, false, false, null);
        }

        /// <summary>
        /// Unlike SetSelectState, this stores the state for IsSelected and CurrFeatItemState, and
        /// it applies the state even when the slot is inactive.
        /// </summary>
        public void SetFeatItemState(FeatItemState itemState)
        {
            m_itemState = itemState;
            switch (itemState)
            {
                case FeatItemState.Select:
                    ItemStateCtrl.SetToUIStateExtra(ItemState_Select, false, true, null);
                    break;
                case FeatItemState.Unselect:
                    ItemStateCtrl.SetToUIStateExtra(ItemState_Unselect, false, true, null);
                    break;
                case FeatItemState.Disable:
                    ItemStateCtrl.SetToUIStateExtra(ItemState_Disable, false, true, null);
                    break;
            }
        }

        public void SetIsUseful(bool isUseful)
        {
            UsefulEffect.SetActive(isUseful);
        }

        /// <summary>
        /// ShowUpgradeEffect drives the same ArtEffectCtrl, so whichever of the two is called last
        /// decides the effect shown.
        /// </summary>
        public void ShowNewFeatEffect()
        {
            ArtEffectCtrl.SetToUIStateExtra(ItemState_New, false, true, null);
        }

        /// <summary>
        /// isInit true selects the "Init" icon style and false selects "Addition", the same mapping
        /// the feat info panel uses.
        /// </summary>
        public void SetIconState(bool isInit)
        {
            IconStateCtrl.SetToUIStateExtra(isInit ? IconState_Init : IconState_Addition, false, true, null);
        }
        
        public void ShowUpgradeEffect()
        {
            ArtEffectCtrl.SetToUIStateExtra(ItemState_Upgrade, false, true, null);
        }

        #endregion
    }
}
