/*
 * Fills a weapon or equipment info panel that has two copies of the same item view, one laid out
 * with a button group and one without. Each Update method first switches the button-group state
 * controller to the matching layout state. It then sends the data to the item controller for that
 * layout. Only the chosen copy gets the new data, and the other keeps whatever it last showed.
 * Showing or hiding the whole panel is handled apart from the data, through an effect process
 * built on the root state controller.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonWeaponEquipSimpleInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Bound to this object itself and used only by CreateUIShowOrHideProcess to play the
        /// panel's Show or Close state.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainCtrl;

        [AutoBind("./ButtonGroupStateCtrlRoot", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buttonGroupStateCtrl;

        /// <summary>
        /// Each Update call picks exactly one of these two item controllers, the one under
        /// WithButtonGroup when needButtonGroup is true and otherwise the one under NoButtonGroup.
        /// </summary>
        [AutoBind("./WithButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonWeaponEquipSimpleInfoItemUIController m_withButtonSimpleInfoItemCtrl;

        [AutoBind("./NoButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonWeaponEquipSimpleInfoItemUIController m_noButtonSimpleInfoItemCtrl;
        
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void UpdateShipStaticSlotGroupSimpleInfo(
            LBStaticWeaponEquipSlotGroup group,
            bool isFlagShip,
            Dictionary<string, Object> resDict,
            bool needButtonGroup = false,
            bool needRecommend = false)
        {
            // These state names must match the states defined on the button-group state
            // controller. The layout is switched before the item data is written.
            m_buttonGroupStateCtrl.SetToUIStateExtra(needButtonGroup ? "WithButtonGroup" : "NoButtonGroup", false, false, null);
            var itemCtrl = needButtonGroup ? m_withButtonSimpleInfoItemCtrl : m_noButtonSimpleInfoItemCtrl;
            
            itemCtrl.UpdateShipStaticSlotGroupSimpleInfo(group, isFlagShip, resDict);
            // Only the static-slot path sets the recommend button, so the other Update methods
            // leave it in whatever state it last had. For example, needButtonGroup false and
            // needRecommend true selects NoButtonGroup, updates the NoButtonGroup item, and shows
            // its recommend button.
            itemCtrl.ButtonRecommendUIState.SetToUIStateExtra(needRecommend ? "Show" : "Close", false, true, null);
        }

        public void UpdateShipInSpaceEquipSlotSimpleInfo(
            LBEquipGroupBase group,
            bool isFlagShip,
            Dictionary<string, Object> resDict,
            bool needButtonGroup = false)
        {
            // Same layout selection as the static-slot method, but the recommend button state is
            // left unchanged.
            m_buttonGroupStateCtrl.SetToUIStateExtra(needButtonGroup ? "WithButtonGroup" : "NoButtonGroup", false, false, null);
            var itemCtrl = needButtonGroup ? m_withButtonSimpleInfoItemCtrl : m_noButtonSimpleInfoItemCtrl;

            itemCtrl.UpdateShipInSpaceEquipSlotSimpleInfo(group, isFlagShip, resDict);
        }

        public void UpdateShipInSpaceWeaponSlotSimpleInfo(
            LBWeaponGroupBase group,
            bool isFlagShip,
            Dictionary<string, Object> resDict,
            bool needButtonGroup = false)
        {
            m_buttonGroupStateCtrl.SetToUIStateExtra(needButtonGroup ? "WithButtonGroup" : "NoButtonGroup", false, false, null);
            var itemCtrl = needButtonGroup ? m_withButtonSimpleInfoItemCtrl : m_noButtonSimpleInfoItemCtrl;

            itemCtrl.UpdateShipInSpaceWeaponSlotSimpleInfo(group, isFlagShip, resDict);
        }

        public void UpdateShipSuperWeaponSlotSimpleInfo(
            ConfigDataSuperWeaponInfo superWeaponInfo, 
            ConfigDataSpaceShipInfo shipConfInfo,
            Dictionary<string, Object> resDict,
            bool needButtonGroup = false)
        {
            m_buttonGroupStateCtrl.SetToUIStateExtra(needButtonGroup ? "WithButtonGroup" : "NoButtonGroup", false, false, null);
            var itemCtrl = needButtonGroup ? m_withButtonSimpleInfoItemCtrl : m_noButtonSimpleInfoItemCtrl;

            itemCtrl.UpdateShipSuperWeaponSlotSimpleInfo(superWeaponInfo, shipConfInfo, resDict);
        }

        public void UpdateShipSuperEquipSlotSimpleInfo(
            ConfigDataShipSuperEquipInfo superEquipInfo,
            ConfigDataSpaceShipInfo shipConfInfo,
            Dictionary<string, Object> resDict,
            bool needButtonGroup = false)
        {
            m_buttonGroupStateCtrl.SetToUIStateExtra(needButtonGroup ? "WithButtonGroup" : "NoButtonGroup", false, false, null);
            var itemCtrl = needButtonGroup ? m_withButtonSimpleInfoItemCtrl : m_noButtonSimpleInfoItemCtrl;

            itemCtrl.UpdateShipSuperEquipSlotSimpleInfo(superEquipInfo, shipConfInfo, resDict);
        }

        public CommonUIStateEffectProcess CreateUIShowOrHideProcess(
            bool isShow,
            bool immediateComplete = false,
            bool allowToRefreshSameState = true)
        {
            // Builds a one-entry parallel process on the root controller, so it covers only this
            // panel's Show or Close effect. The immediateComplete and allowToRefreshSameState
            // values are passed through unchanged.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(m_mainCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState) });
        }
    }
}
