using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The art and icon resource paths of a ship and of what it carries: its model (and LOD0
    /// model), its icons, the weapon models of its high slots and the icons of its special
    /// equipment. A subclass tells where the ship's config and slot groups come from (a ship in
    /// the hangar or one in space).
    /// </summary>
    public abstract class LogicBlockShipCompResourceBase
    {
        protected const string ShipArtResPrefix = "Assets/GameProject/RuntimeAssets/Ships/";
        protected const string WeaponArtResPrefix = "Assets/GameProject/RuntimeAssets/ShipParts/Weapons/";
        protected const string ItemIconResPrefix = "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/";
        protected const string ShipLargeIconResPrefix = "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/";

        protected abstract ConfigDataSpaceShipInfo GetConfInfo();
        protected abstract int GetHighSlotGroupCount();
        protected abstract int GetMiddleSlotGroupCount();
        protected abstract int GetLowSlotGroupCount();
        protected abstract LBStaticWeaponEquipSlotGroup GetHighSlotGroupByIndex(int index);
        protected abstract LBStaticWeaponEquipSlotGroup GetMiddleSlotGroupByIndex(int index);
        protected abstract LBStaticWeaponEquipSlotGroup GetLowSlotGroupByIndex(int index);
        protected abstract LBStaticWeaponEquipSlotGroup GetStaticDefaultBoosterGroup();
        protected abstract LBStaticWeaponEquipSlotGroup GetStaticDefaultRepairerGroup();
        protected abstract ConfigDataSuperWeaponInfo GetSuperWeaponConfigInfo();
        protected abstract ConfigDataShipSuperEquipInfo GetSuperEquipConfigInfo();
        protected abstract ConfigDataShipTacticalEquipInfo GetTacticalEquipConfInfo();
        protected abstract GrandFaction GetShipGrandFaction();

        public abstract List<string> GetTacticalEquipIconResPath();
        public abstract string GetSuperWeaponIconResPath();
        public abstract string GetSuperEquipIconResPath();

        /// <summary>
        /// The group of the ship's normal attack; only a ship in the hangar names one.
        /// </summary>
        protected virtual LBStaticWeaponEquipSlotGroup GetNormalWeaponGroup()
        {
            return null;
        }

        public string GetArtResourcePath()
        {
            return CommonLogicUtil.GetShipArtResFullPath(ShipArtResPrefix, GetConfInfo().ArtResource);
        }

        public string GetArtLOD0ResourcePath()
        {
            return CommonLogicUtil.GetShipArtLOD0ResFullPath(ShipArtResPrefix, GetConfInfo().ArtResource);
        }

        public string GetIconArtResourcePath()
        {
            return CommonLogicUtil.GetIconSpriteResFullPath(ItemIconResPrefix, GetConfInfo().IconResPath);
        }

        public string GetShipLargeIconArtResourcePath()
        {
            return CommonLogicUtil.GetIconSpriteResFullPath(ShipLargeIconResPrefix, GetConfInfo().IconResPath);
        }

        public void CollectShipLargeIconResourcePath(List<string> resList)
        {
            resList.Add(GetShipLargeIconArtResourcePath());
        }

        /// <summary>
        /// Adds the ship's model, the model of each weapon in its high slots and the icons of its
        /// super weapon, super equipment and tactical equipment. The LOD0 model is not included;
        /// callers that show the ship close up add GetArtLOD0ResourcePath themselves.
        /// </summary>
        public virtual void CollectAllResources(List<string> resList)
        {
            resList.Add(GetArtResourcePath());

            GrandFaction grandFaction = GetShipGrandFaction();
            int highSlotGroupCount = GetHighSlotGroupCount();
            for (int i = 0; i < highSlotGroupCount; i++)
            {
                string weaponArtPath = GetWeaponArtResourcePath(GetHighSlotGroupByIndex(i), grandFaction);
                if (!string.IsNullOrEmpty(weaponArtPath))
                {
                    resList.Add(weaponArtPath);
                }
            }

            string superWeaponIcon = GetSuperWeaponIconResPath();
            if (!string.IsNullOrEmpty(superWeaponIcon))
            {
                resList.Add(superWeaponIcon);
            }
            string superEquipIcon = GetSuperEquipIconResPath();
            if (!string.IsNullOrEmpty(superEquipIcon))
            {
                resList.Add(superEquipIcon);
            }
            List<string> tacticalEquipIcons = GetTacticalEquipIconResPath();
            if (tacticalEquipIcons != null)
            {
                resList.AddRange(tacticalEquipIcons);
            }
        }

        /// <summary>
        /// Adds every icon the ship screens show for the ship: its item and large icons, the icons
        /// of its normal weapon and default booster and repairer, and those of its super weapon,
        /// super equipment and tactical equipment. Empty paths are skipped.
        /// </summary>
        public void CollectAllIconResources(List<string> resList)
        {
            AddIfNotEmpty(resList, GetIconArtResourcePath());
            AddIfNotEmpty(resList, GetShipLargeIconArtResourcePath());
            AddIfNotEmpty(resList, GetNormalWeaponIconResPath());
            AddIfNotEmpty(resList, GetStaticDefaultBoosterIconResPath());
            AddIfNotEmpty(resList, GetStaticDefaultRepairerIconResPath());
            AddIfNotEmpty(resList, GetSuperWeaponIconResPath());
            AddIfNotEmpty(resList, GetSuperEquipIconResPath());
            List<string> tacticalEquipIcons = GetTacticalEquipIconResPath();
            if (tacticalEquipIcons != null)
            {
                foreach (string icon in tacticalEquipIcons)
                {
                    AddIfNotEmpty(resList, icon);
                }
            }
        }

        private static void AddIfNotEmpty(List<string> resList, string resPath)
        {
            if (!string.IsNullOrEmpty(resPath))
            {
                resList.Add(resPath);
            }
        }

        public string GetNormalWeaponIconResPath()
        {
            return GetSlotGroupItemIconResPath(GetNormalWeaponGroup());
        }

        public string GetStaticDefaultBoosterIconResPath()
        {
            return GetSlotGroupItemIconResPath(GetStaticDefaultBoosterGroup());
        }

        public string GetStaticDefaultRepairerIconResPath()
        {
            return GetSlotGroupItemIconResPath(GetStaticDefaultRepairerGroup());
        }

        /// <summary>
        /// The model of the weapon a slot group holds; empty for an empty slot or an equipment.
        /// </summary>
        protected string GetWeaponArtResourcePath(LBStaticWeaponEquipSlotGroup group, GrandFaction grandFaction)
        {
            if (group == null || group.GetItemConfId() == 0 || group.GetItemType() != StoreItemType.StoreItemType_Weapon)
            {
                return string.Empty;
            }
            ConfigDataWeaponInfo weaponInfo = group.GetConfInfo<ConfigDataWeaponInfo>();
            if (weaponInfo == null)
            {
                return string.Empty;
            }
            return CommonLogicUtil.GetWeaponArtResFullPath(WeaponArtResPrefix, grandFaction, weaponInfo.ArtResString);
        }

        /// <summary>
        /// The icon of the weapon or equipment a slot group holds; empty when the group is missing
        /// or empty.
        /// </summary>
        protected string GetSlotGroupItemIconResPath(LBStaticWeaponEquipSlotGroup group)
        {
            if (group == null || group.GetItemConfId() == 0)
            {
                return string.Empty;
            }
            string iconResPath = null;
            if (group.GetItemType() == StoreItemType.StoreItemType_Weapon)
            {
                ConfigDataWeaponInfo weaponInfo = group.GetConfInfo<ConfigDataWeaponInfo>();
                iconResPath = weaponInfo == null ? null : weaponInfo.IconResPath;
            }
            else if (group.GetItemType() == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo equipInfo = group.GetConfInfo<ConfigDataShipEquipInfo>();
                iconResPath = equipInfo == null ? null : equipInfo.IconResPath;
            }
            if (string.IsNullOrEmpty(iconResPath))
            {
                return string.Empty;
            }
            return CommonLogicUtil.GetIconSpriteResFullPath(ItemIconResPrefix, iconResPath);
        }
    }
}
