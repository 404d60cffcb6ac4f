/*
 * Supplies ship config, slot-group counts, slot groups and special-equipment configs to the shared
 * resource base. It gets them by forwarding to a static ship and that ship's weapon-equipment
 * component, and it builds icon resource paths for the UI. Initialize must set the owner before
 * any override is called, because each one reads it. Icon lookups give an empty string or list
 * rather than null when the item or config is absent.
 */
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common.Client
{
    // 舰船公共资源管理
    public class LogicBlockShipCompStaticResource : LogicBlockShipCompResourceBase    
    {
        /// <summary>
        /// Owner that every override reads; null until Initialize.
        /// </summary>
        protected ILBStaticShip m_ownerShip;

        public LogicBlockShipCompStaticResource()            
        {
        }

        /// <summary>
        /// Only stores the owner and always returns true.
        /// </summary>
        public bool Initialize(ILBStaticShip ownerShip)
        {
            m_ownerShip = ownerShip;
            return true;
        }

        /// <summary>
        /// The icon of the weapon or equipment fitted in the slot group; empty for an empty group.
        /// </summary>
        public string GetWeaponEquipIconResPath(LBStaticWeaponEquipSlotGroup group)
        {
            return GetSlotGroupItemIconResPath(group);
        }

        /// <summary>
        /// The icon of the ammo loaded in the slot group; empty when the group holds no ammo.
        /// </summary>
        public string GetAmmoIconResPath(LBStaticWeaponEquipSlotGroup group)
        {
            // A zero ammo config id counts as no ammo, so no icon lookup is made for it.
            if (group == null || group.GetAmmoConfId() == 0)
            {
                return string.Empty;
            }
            // The helper's null result becomes an empty string, matching the other icon getters.
            return ClientStoreItemBaseHelper.GetItemIconResFullPath(group.GetAmmoType(), group.GetAmmoConfId()) ?? string.Empty;
        }

        protected override ConfigDataSpaceShipInfo GetConfInfo()
        {
            // The ship config comes from the owner itself, not from its weapon component.
            return m_ownerShip.GetShipConfInfo();
        }

        protected override int GetHighSlotGroupCount()
        {
            // Counts and groups are read from the owner's weapon-equipment component on each call,
            // not cached here, so they follow changes to the fitting.
            return m_ownerShip.GetLBWeaponEquip().GetHighSlotGroupCount();
        }

        protected override int GetMiddleSlotGroupCount()
        {
            return m_ownerShip.GetLBWeaponEquip().GetMiddleSlotGroupCount();
        }

        protected override int GetLowSlotGroupCount()
        {
            return m_ownerShip.GetLBWeaponEquip().GetLowSlotGroupCount();
        }

        protected override LBStaticWeaponEquipSlotGroup GetStaticDefaultBoosterGroup()
        {
            return m_ownerShip.GetLBWeaponEquip().GetStaticDefaultBoosterGroup();
        }

        protected override LBStaticWeaponEquipSlotGroup GetStaticDefaultRepairerGroup()
        {
            return m_ownerShip.GetLBWeaponEquip().GetStaticDefaultRepairerGroup();
        }

        protected override ConfigDataSuperWeaponInfo GetSuperWeaponConfigInfo()
        {
            return m_ownerShip.GetLBWeaponEquip().GetSuperWeaponConf();
        }

        protected override LBStaticWeaponEquipSlotGroup GetNormalWeaponGroup()
        {
            return m_ownerShip.GetLBWeaponEquip().GetNormalAttackGroup();
        }

        protected override ConfigDataShipSuperEquipInfo GetSuperEquipConfigInfo()
        {
            return m_ownerShip.GetLBWeaponEquip().GetSuperEquipConf();
        }

        protected override ConfigDataShipTacticalEquipInfo GetTacticalEquipConfInfo()
        {
            return m_ownerShip.GetLBWeaponEquip().GetShipTacticalEquipConf();
        }

        protected override LBStaticWeaponEquipSlotGroup GetHighSlotGroupByIndex(int index)
        {
            return m_ownerShip.GetLBWeaponEquip().GetHighSlotGroup(index);
        }

        protected override LBStaticWeaponEquipSlotGroup GetMiddleSlotGroupByIndex(int index)
        {
            return m_ownerShip.GetLBWeaponEquip().GetMiddleSlotGroup(index);
        }

        protected override LBStaticWeaponEquipSlotGroup GetLowSlotGroupByIndex(int index)
        {
            return m_ownerShip.GetLBWeaponEquip().GetLowSlotGroup(index);
        }

        protected override GrandFaction GetShipGrandFaction()
        {
            // The faction comes straight from the ship config.
            return m_ownerShip.GetShipConfInfo().GrandFaction;
        }

        /// <summary>
        /// Holds at most one path. The list is empty without a tactical-equipment config, and the
        /// path uses the config's in-station icon field rather than IconResPath.
        /// </summary>
        public override List<string> GetTacticalEquipIconResPath()
        {
            List<string> list = new List<string>();
            ConfigDataShipTacticalEquipInfo tactivalEquipInfo = GetTacticalEquipConfInfo();
            if (tactivalEquipInfo != null)
            {
                // Joins the shared item icon folder with the config's icon name; the super weapon
                // and super equipment getters use the same folder.
                string resPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", tactivalEquipInfo.IconResPathInStation);
                list.Add(resPath);
            }
            return list;
        }

        public override string GetSuperWeaponIconResPath()
        {
            // Gives an empty string when the ship has no super weapon config.
            var superWeaponConfig = GetSuperWeaponConfigInfo();
            if (superWeaponConfig != null)
            {
                string resPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superWeaponConfig.IconResPath);
                return resPath;
            }
            return string.Empty;
        }

        public override string GetSuperEquipIconResPath()
        {
            // Gives an empty string when the ship has no super equipment config.
            var superEquipConf = GetSuperEquipConfigInfo();
            if (superEquipConf != null)
            {
                string resPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superEquipConf.IconResPath);
                return resPath;
            }
            return string.Empty;
        }
    }
}
