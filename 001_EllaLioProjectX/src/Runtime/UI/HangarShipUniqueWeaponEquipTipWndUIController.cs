/*
 * Fills and animates a hangar tip window that describes one of a ship's unique items: its super
 * weapon, normal weapon, repairer, booster or tactical equipment.
 * ShowOrHideUniqueWeaponEquipTipWnd picks the sub-panel for the requested state. If that sub-panel
 * is not already active, it fills the sub-panel from the static ship and a sprite cache and
 * returns a serial UI process that opens the window. Otherwise it returns the process built by
 * Close. Each Update method records the ship it last rendered in its own field and skips all work
 * when that same ship is passed again. ClearOnPause forgets those ships so that the next show
 * reads the data afresh.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipUniqueWeaponEquipTipWndUIController : UIControllerBase
    {
        /// <summary>
        /// Each value except All selects one sub-panel. All, or any value not listed, reaches the
        /// default branch, which selects no panel, so the show call closes the window instead.
        /// </summary>
        public enum UniqueWeaponEquipTipState
        {
            SuperWeapon,
            NormalWeapon,
            Repairer,
            Booster,
            TacticalEquip,
            All,
        }
        /// <summary>
        /// Each of these fields holds the ship last written into one sub-panel. Ships are compared
        /// by reference, so the same instance is never re-rendered until ClearOnPause sets the
        /// field back to null.
        /// </summary>
        private ILBStaticShip m_superEquipWeaponInfo = null;
        private ILBStaticShip m_normalWeaponInfo = null;
        private ILBStaticShip m_repairerInfo = null;
        private ILBStaticShip m_boosterInfo = null;
        private ILBStaticShip m_tacticalEquipInfo = null;
        /// <summary>
        /// These state names are played on the root state controller and on every sub-panel state
        /// controller alike.
        /// </summary>
        const string PanelOpenState = "PanelOpen";
        const string PanelCloseState = "PanelClose";

        /// <summary>
        /// This is the root state controller, bound to the window's own object. Every show or hide
        /// process plays a state on it in addition to the sub-panel controllers.
        /// </summary>
        [AutoBind("./")]
        public CommonUIStateController m_stateCtrl;
        #region SuperWeaponInfo
        [AutoBind("./SuperWeaponInfo")]
        public CommonUIStateController m_superWeaponInfoStateCtrl;
        [AutoBind("./SuperWeaponInfo/IconMask/IconImage")]
        public Image SuperWeaponIconImage;
        [AutoBind("./SuperWeaponInfo/NameText")]
        public Text SuperWeaponNameText;
        [AutoBind("./SuperWeaponInfo/DescText")]
        public Text SuperWeaponDescText;
        #endregion

        #region NormalWeaponInfo
        [AutoBind("./NormalWeaponInfo")]
        public CommonUIStateController m_normalWeaponInfoStateCtrl;
        [AutoBind("./NormalWeaponInfo/IconImage")]
        public Image NormalWeaponIconImage;
        [AutoBind("./NormalWeaponInfo/NameText")]
        public Text NormalWeaponNameText;
        [AutoBind("./NormalWeaponInfo/DescText")]
        public Text NormalWeaponDescText;
        #endregion

        #region BoosterInfo
        [AutoBind("./BoosterInfo")]
        public CommonUIStateController m_boosterInfoStateCtrl;
        [AutoBind("./BoosterInfo/IconImage")]
        public Image BoosterIconImage;
        [AutoBind("./BoosterInfo/NameText")]
        public Text BoosterNameText;
        [AutoBind("./BoosterInfo/InfoGroup/Start/StartENText/ValueText")]
        public Text BoosterStartENText;
        [AutoBind("./BoosterInfo/InfoGroup/Start/StartCDText/ValueText")]
        public Text BoosterStartCDText;
        [AutoBind("./BoosterInfo/InfoGroup/StartEffect/Start/ValueText")]
        public Text BoosterDescText;
        #endregion

        #region RepairerInfo
        [AutoBind("./RepairerInfo")]
        public CommonUIStateController m_repairerInfoStateCtrl;
        [AutoBind("./RepairerInfo/IconImage")]
        public Image RepairerIconImage;
        [AutoBind("./RepairerInfo/NameText")]
        public Text RepairerNameText;
        [AutoBind("./RepairerInfo/InfoGroup/Start/StartENText/ValueText")]
        public Text RepairerStartENText;
        [AutoBind("./RepairerInfo/InfoGroup/Start/StartCDText/ValueText")]
        public Text RepairerStartCDText;
        [AutoBind("./RepairerInfo/InfoGroup/StartEffect/Start/ValueText")]
        public Text RepairerDescText;
        #endregion

        #region TacticalEquipInfo
        [AutoBind("./TacticalEquipInfo")]
        public CommonUIStateController m_tacticalEquipInfoStateCtrl;
        [AutoBind("./TacticalEquipInfo/IconMask/IconImage")]
        public Image TacticalEquipIconImage;
        [AutoBind("./TacticalEquipInfo/NameText")]
        public Text TacticalEquipNameText;
        [AutoBind("./TacticalEquipInfo/DescText")]
        public Text TacticalEquipDescText;
        #endregion

        /// <summary>
        /// The localized-string flag is set before the base call, so the base completion logic
        /// already sees it switched on.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        private bool UpdateSuperWeaponEquipTipWndInfo(ILBStaticShip staticShip,
                                Dictionary<string, Object> dynamicResCacheDict)
        {
            // If this ship is already in the panel, the method returns at once and the panel keeps
            // its existing texts and sprite.
            if(m_superEquipWeaponInfo == staticShip)
            {
                return true;
            }
            m_superEquipWeaponInfo = staticShip;
            // The icon comes from the super equipment icon path. When that path is null or empty,
            // the super weapon icon path is used instead.
            string iconResPath = (staticShip as LBStaticShipClientBase).GetLBResouce().GetSuperEquipIconResPath();
            if(string.IsNullOrEmpty(iconResPath))
            {
                iconResPath = (staticShip as LBStaticShipClientBase).GetLBResouce().GetSuperWeaponIconResPath();
            }
            SuperWeaponIconImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, iconResPath, true);
            // A super equipment config takes priority over a super weapon config. If both are
            // null, the name and description texts keep whatever an earlier ship left in them.
            ConfigDataShipSuperEquipInfo superEquipConf = staticShip.GetLBWeaponEquip().GetSuperEquipConf();
            if(superEquipConf != null)
            {
                SuperWeaponNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(superEquipConf.NameStrKey);
                SuperWeaponDescText.text = ShipUIHelper.GetSuperEquipDescString(m_superEquipWeaponInfo.GetShipConfInfo());
            }
            else
            {
                ConfigDataSuperWeaponInfo superWeaponInfo = staticShip.GetLBWeaponEquip().GetSuperWeaponConf();
                if(superWeaponInfo != null)
                {
                    SuperWeaponNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(superWeaponInfo.NameStrKey);
                    SuperWeaponDescText.text = ShipUIHelper.GetSuperWeaponDescString(superWeaponInfo, m_superEquipWeaponInfo.GetShipConfInfo());
                }
            }
            return true;
        }

        private bool UpdateNormalWeaponTipWndInfo(ILBStaticShip staticShip,
                                Dictionary<string, Object> dynamicResCacheDict)
        {
            if(m_normalWeaponInfo == staticShip)
            {
                return true;
            }
            m_normalWeaponInfo = staticShip;
            // Everything shown in this panel comes from the ship's normal attack slot group. This
            // includes its item type, its weapon config and its in-space group, which is used for
            // the DPS figure.
            LBStaticWeaponEquipSlotGroup weaponGroup = staticShip.GetLBWeaponEquip().GetNormalAttackGroup();
            StoreItemType itemType = weaponGroup.GetItemType();
            var weaponConf = weaponGroup.GetConfInfo<ConfigDataWeaponInfo>();    
            string iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(itemType, weaponConf);
            NormalWeaponIconImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, iconResPath, true);
            NormalWeaponNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, weaponConf));
            // The cast to int applies to the DPS result, so the fraction is dropped before the
            // value is stored as a float. For example, 123.7 is shown as 123.
            float calcWeaponDPS = (int)(weaponGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup).CalcWeaponGroupDPS();
            // FireRangeMax is divided by 1000. For example, a value of 15000 is shown as 15.
            var fireRange = weaponConf.FireRangeMax / 1000f;
            string result = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NormalWeaponDesc);
            // The localized template receives the fire range as argument 0 and the DPS as argument
            // 1. Which value appears where depends on the placeholders in the string table entry.
            NormalWeaponDescText.text = string.Format(result, fireRange, calcWeaponDPS);
            return true;
        }

        private bool UpdateShipRepairTipWndInfo(ILBStaticShip staticShip,
                                Dictionary<string, Object> dynamicResCacheDict)
        {
            if(m_repairerInfo == staticShip)
            {
                return true;
            }
            m_repairerInfo = staticShip;
            // The repairer panel is filled from the ship's default repairer slot group, and its
            // config is read as ConfigDataShipEquipInfo.
            var slotGroup = staticShip.GetLBWeaponEquip().GetStaticDefaultRepairerGroup();
            StoreItemType itemType = slotGroup.GetItemType();
            ConfigDataShipEquipInfo confInfo = slotGroup.GetConfInfo<ConfigDataShipEquipInfo>();
            StringTableManagerBase stringManager = GameManager.Instance.StringTableManager;
            string iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(itemType, confInfo);
            RepairerIconImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, iconResPath, true);
            RepairerNameText.text = stringManager.GetStringInDefaultStringTable(confInfo.NameStrKey);
            // The energy cost text is formatted from both the item type and the config, not from
            // the config alone.
            RepairerStartENText.text = StringFormatUtil.GetEquipLaunchEnergyCost(itemType, confInfo);
            // LaunchCD is divided by 1000 before being formatted as seconds. For example, 2500
            // becomes 2.5.
            RepairerStartCDText.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString(confInfo.LaunchCD/1000f);
            // The description is built from the slot group's in-space group, cast to
            // LBFakeInspaceWeaponEquipGroup, so it reflects that group's computed properties.
            RepairerDescText.text = CommonPropertyUtil.GetEquipDescDynamicPropertyString(slotGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup);
            return true;
        }

        private bool UpdateShipBoosterTipWndInfo(ILBStaticShip staticShip,
                                Dictionary<string, Object> dynamicResCacheDict)
        {
            if(m_boosterInfo == staticShip)
            {
                return true;
            }
            m_boosterInfo = staticShip;
            // This mirrors the repairer panel step for step, but it reads the default booster slot
            // group and writes to the booster widgets.
            LBStaticWeaponEquipSlotGroup slotGroup = staticShip.GetLBWeaponEquip().GetStaticDefaultBoosterGroup();
            StoreItemType itemType = slotGroup.GetItemType();
            ConfigDataShipEquipInfo confInfo = slotGroup.GetConfInfo<ConfigDataShipEquipInfo>();
            StringTableManagerBase stringManager = GameManager.Instance.StringTableManager;
            var iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(itemType, confInfo);
            BoosterIconImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, iconResPath, true);
            BoosterNameText.text = stringManager.GetStringInDefaultStringTable(confInfo.NameStrKey);
            BoosterStartENText.text = StringFormatUtil.GetEquipLaunchEnergyCost(itemType, confInfo);
            BoosterStartCDText.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString(confInfo.LaunchCD/1000f);
            BoosterDescText.text = CommonPropertyUtil.GetEquipDescDynamicPropertyString(slotGroup.InSpaceGroup as LBFakeInspaceWeaponEquipGroup);
            return true;
        }

        private bool UpdateTacticalEquipTipWndInfo(ILBStaticShip staticShip,
                                Dictionary<string, Object> dynamicResCacheDict)
        {
            if(m_tacticalEquipInfo == staticShip)
            {
                return true;
            }
            m_tacticalEquipInfo = staticShip;
            // The tactical equipment panel uses its own config type instead of a slot group. Its
            // description comes from static properties only.
            ConfigDataShipTacticalEquipInfo tacticalEquipConf = m_tacticalEquipInfo.GetLBWeaponEquip().GetShipTacticalEquipConf();
            TacticalEquipNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(tacticalEquipConf.NameStrKey);
            TacticalEquipDescText.text = CommonPropertyUtil.GetTacticalEquipDecsStaticPropretyString(tacticalEquipConf);
            // The icon path joins a fixed UI item image folder with the config's
            // IconResPathInStation. The sprite is then loaded through the same cache as the other
            // panels.
            string iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", tacticalEquipConf.IconResPathInStation);
            TacticalEquipIconImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, iconPath, true);
            return true;
        }

        /// <summary>
        /// This acts as a toggle. Asking for a sub-panel that is already active in the hierarchy
        /// leaves the effect null, so the call falls through to Close and hides the window. The out
        /// flag reports which of the two outcomes happened.
        /// </summary>
        public UIProcess ShowOrHideUniqueWeaponEquipTipWnd(UniqueWeaponEquipTipState state, ILBStaticShip staticShip,
                        Dictionary<string, Object> dynamicResCacheDict, out bool showTipWindow)
        {
            UIPlayingEffectInfo superWeaponTipPanelUpdateEffect = null;
            switch (state)
            {
                case UniqueWeaponEquipTipState.Booster:
                    // The panel is only refreshed and queued to open while it is inactive. Calling
                    // twice in a row with the same state therefore opens the window and then
                    // closes it.
                    if (!m_boosterInfoStateCtrl.gameObject.activeInHierarchy)
                    {
                        UpdateShipBoosterTipWndInfo(staticShip, dynamicResCacheDict);
                        superWeaponTipPanelUpdateEffect = new UIPlayingEffectInfo(m_boosterInfoStateCtrl, PanelOpenState, false, true);
                    }
                    break;
                case UniqueWeaponEquipTipState.Repairer:
                    if (!m_repairerInfoStateCtrl.gameObject.activeInHierarchy)
                    {
                        UpdateShipRepairTipWndInfo(staticShip, dynamicResCacheDict);
                        superWeaponTipPanelUpdateEffect = new UIPlayingEffectInfo(m_repairerInfoStateCtrl, PanelOpenState, false, true);
                    }
                    break;
                case UniqueWeaponEquipTipState.SuperWeapon:
                    if (!m_superWeaponInfoStateCtrl.gameObject.activeInHierarchy)
                    {
                        UpdateSuperWeaponEquipTipWndInfo(staticShip, dynamicResCacheDict);
                        superWeaponTipPanelUpdateEffect = new UIPlayingEffectInfo(m_superWeaponInfoStateCtrl, PanelOpenState, false, true);
                    }
                    break;
                case UniqueWeaponEquipTipState.NormalWeapon:
                    if (!m_normalWeaponInfoStateCtrl.gameObject.activeInHierarchy)
                    {
                        UpdateNormalWeaponTipWndInfo(staticShip, dynamicResCacheDict);
                        superWeaponTipPanelUpdateEffect = new UIPlayingEffectInfo(m_normalWeaponInfoStateCtrl, PanelOpenState, false, true);
                    }
                    break;
                case UniqueWeaponEquipTipState.TacticalEquip:
                    if (!m_tacticalEquipInfoStateCtrl.gameObject.activeInHierarchy)
                    {
                        UpdateTacticalEquipTipWndInfo(staticShip, dynamicResCacheDict);
                        superWeaponTipPanelUpdateEffect = new UIPlayingEffectInfo(m_tacticalEquipInfoStateCtrl, PanelOpenState, false, true);
                    }
                    break;
                // No panel is selected here, so the effect stays null and the method returns the
                // close process.
                case UniqueWeaponEquipTipState.All:
                default:
                    break;
            }
            // showTipWindow is true only when a sub-panel was selected, filled and queued to open
            // in this call.
            if(superWeaponTipPanelUpdateEffect != null)
            {
                showTipWindow = true;
                // The steps run serially: first the root opens, then all five sub-panels get the
                // close state, and finally the chosen sub-panel's open effect plays. Because the
                // open effect comes last, the chosen panel ends up open even though it was also in
                // the close list, and any other panel that was showing is closed.
                return UIProcessFactory.CreateCommonUIStateEffectProcess(
                   UIProcess.ProcessExecMode.Serial,
                   new UIPlayingEffectInfo(m_stateCtrl, PanelOpenState, true, false),
                   new UIPlayingEffectInfo(m_superWeaponInfoStateCtrl, PanelCloseState, true, false),
                   new UIPlayingEffectInfo(m_normalWeaponInfoStateCtrl, PanelCloseState, true, false),
                   new UIPlayingEffectInfo(m_repairerInfoStateCtrl, PanelCloseState, true, false),
                   new UIPlayingEffectInfo(m_tacticalEquipInfoStateCtrl, PanelCloseState, true, false),
                   new UIPlayingEffectInfo(m_boosterInfoStateCtrl, PanelCloseState, true, false),
                   superWeaponTipPanelUpdateEffect
                );
            }
            showTipWindow = false;
            return Close();
        }

        /// <summary>
        /// The sub-panels are closed first, each passing whether it is currently inactive as the
        /// third flag. The root panel's close state is queued last of all.
        /// </summary>
        public UIProcess Close()
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Serial,
                    new UIPlayingEffectInfo(m_superWeaponInfoStateCtrl, PanelCloseState,
                        !m_superWeaponInfoStateCtrl.gameObject.activeInHierarchy, false),
                   new UIPlayingEffectInfo(m_normalWeaponInfoStateCtrl, PanelCloseState,
                        !m_normalWeaponInfoStateCtrl.gameObject.activeInHierarchy, false),
                   new UIPlayingEffectInfo(m_boosterInfoStateCtrl, PanelCloseState,
                        !m_boosterInfoStateCtrl.gameObject.activeInHierarchy, false),
                   new UIPlayingEffectInfo(m_repairerInfoStateCtrl, PanelCloseState,
                        !m_repairerInfoStateCtrl.gameObject.activeInHierarchy, false),
                   new UIPlayingEffectInfo(m_tacticalEquipInfoStateCtrl, PanelCloseState,
                        !m_tacticalEquipInfoStateCtrl.gameObject.activeInHierarchy, false),
                   new UIPlayingEffectInfo(m_stateCtrl, PanelCloseState, true, false)
                );
        }

        /// <summary>
        /// Clearing the five cached ships makes every Update method rebuild its panel the next time
        /// it is shown, even for the same ship instance.
        /// </summary>
        public void ClearOnPause()
        {
            m_superEquipWeaponInfo = null;
            m_tacticalEquipInfo = null;
            m_normalWeaponInfo = null;
            m_repairerInfo = null;
            m_boosterInfo = null;
        }

    }
}
