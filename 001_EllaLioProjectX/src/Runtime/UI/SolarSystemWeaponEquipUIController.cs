using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The weapon and equipment panel of the solar system screen: the high-slot weapon buttons,
    /// the equipment buttons, the default booster and repairer, the HUD and the auto fire switch.
    /// </summary>
    public class SolarSystemWeaponEquipUIController : UIControllerBase
    {
        [AutoBind("./WeaponGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_weaponPanelStateCtrl;

        [AutoBind("./EquipGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_equipPanel;

        [AutoBind("./DefaultBoosterButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_defaultBoosterStateCtrl;

        [AutoBind("./DefaultRepairButton", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_defaultRepairButton;

        [AutoBind("./HUDPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_hudPanel;

        [AutoBind("./AutoFirePanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_autoFirePanel;

        [AutoBind("./SuperWeaponButton/EnergyFullEffect", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_superWeaponEnergyFullEffect;

        [AutoBind("./NormalAttackButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_normalAttackButtonStateCtrl;

        /// <summary>
        /// The high-slot weapon buttons in slot order, found under the weapon group when the
        /// panel is bound.
        /// </summary>
        public List<SolarSystemWeaponEquipItemUIController> HighSlotUICtrlList { get; private set; } = new List<SolarSystemWeaponEquipItemUIController>();

        /// <summary>
        /// The equipment buttons in slot order, found under the equipment group when the panel is
        /// bound.
        /// </summary>
        public List<SolarSystemWeaponEquipItemUIController> EquipSlotUICtrlList { get; private set; } = new List<SolarSystemWeaponEquipItemUIController>();

        public RectTransform DefaultBoosterButtonRect
        {
            get { return m_defaultBoosterStateCtrl.transform as RectTransform; }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            HighSlotUICtrlList.Clear();
            HighSlotUICtrlList.AddRange(m_weaponPanelStateCtrl.gameObject.GetComponentsInChildren<SolarSystemWeaponEquipItemUIController>(true));
            EquipSlotUICtrlList.Clear();
            EquipSlotUICtrlList.AddRange(m_equipPanel.GetComponentsInChildren<SolarSystemWeaponEquipItemUIController>(true));
        }

        public void EnableWeaponEquipUIPanel(bool isEnable)
        {
            gameObject.SetActive(isEnable);
        }

        public void EnableWeaponUIPanel(bool isEnable)
        {
            m_weaponPanelStateCtrl.gameObject.SetActive(isEnable);
        }

        public void EnableEquipUIPanel(bool isEnable)
        {
            m_equipPanel.SetActive(isEnable);
        }

        public void EnableDefalutBooster(bool isEnable)
        {
            m_defaultBoosterStateCtrl.gameObject.SetActive(isEnable);
        }

        public void EnableDefaultRepair(bool isEnable)
        {
            m_defaultRepairButton.SetActive(isEnable);
        }

        public void EnableHUDPanel(bool isEnable)
        {
            m_hudPanel.SetActive(isEnable);
        }

        public void EnableAutoFirePanel(bool isEnable)
        {
            m_autoFirePanel.SetActive(isEnable);
        }

        /// <summary>
        /// The normal attack button shows whether the self ship is attacking.
        /// </summary>
        public void SetNormalAttackButtonState(bool isAttacking)
        {
            m_normalAttackButtonStateCtrl.SetToUIStateExtra(isAttacking ? "Attack" : "Normal", false, false, null);
        }

        public void ShowHideSuperWeaponEnergyFullEffect(bool isShow)
        {
            m_superWeaponEnergyFullEffect.SetActive(isShow);
        }

        /// <summary>
        /// Plays the reload effect on the high-slot button at the given slot index; an index
        /// without a button is ignored.
        /// </summary>
        public void PlayAutoAmmoReloadEffect(int slotIndex, ItemInfo ammoReloadInfo)
        {
            if (slotIndex < 0 || slotIndex >= HighSlotUICtrlList.Count)
            {
                return;
            }
            HighSlotUICtrlList[slotIndex].PlayAutoAmmoReloadEffect(ammoReloadInfo);
        }

        public UIProcess CreateWeaponPanelUnlockEffectProcess()
        {
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_weaponPanelStateCtrl, "Show", false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, effectInfo);
        }

        public UIProcess CreateDefaultBoosterUnlockEffectProcess()
        {
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_defaultBoosterStateCtrl, "Show", false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, effectInfo);
        }
    }
}
