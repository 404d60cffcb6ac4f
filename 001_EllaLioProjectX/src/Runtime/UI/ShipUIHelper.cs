/*
 * Builds display text and damage numbers for a ship's special equipment or special weapon from
 * config data. It also forwards art resource path requests to CommonLogicUtil and finds which
 * hangar ship carries space-signal scan equipment. The ByDrivingLicenseLevel methods take the
 * license level as an argument, while the others read the player's license level for that ship
 * through PlayerCtx. Both kinds map level N to list element N-1, and fall back to a default entry
 * or a zero bonus when the list is shorter. Descriptions come from the default string table, and
 * weapon descriptions get the computed damage formatted into them.
 */
using System;
using System.Globalization;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	/// <summary>
	/// Stateless helper: every member is static and reads shared game state through
	/// GameManager.Instance.
	/// </summary>
	public class ShipUIHelper
	{
        /// <summary>
        /// 获取驾驶技能等级之强特殊等效装备的描述字符串
        /// </summary>
        /// <param name="level"></param>
        /// <param name="shipConfigInfo"></param>
		public static string GetSuperWeaponEquipDescByDrivingLicenseLevel(ConfigDataSpaceShipInfo shipConfigInfo, int level)
        {
			if (shipConfigInfo == null)
			{
				return string.Empty;
			}

            // Special equipment is checked first, so a ship with both SuperEquipId and
            // SuperWeaponId set gets the equipment description. A ship with neither gets an empty
            // string.
            if (shipConfigInfo.SuperEquipId != 0)
            {
                return GetSuperEquipDescByDrivingLicenseLevel(shipConfigInfo, level);
            }
            else if (shipConfigInfo.SuperWeaponId != 0)
            {
                return GetSuperWeaponDescByDrivingLicenseLevel(shipConfigInfo, level);
            }

            return string.Empty;
        }

        public static string GetSuperEquipDescByDrivingLicenseLevel(ConfigDataSpaceShipInfo shipConfigInfo, int level)
        {
			if (shipConfigInfo == null)
			{
				return string.Empty;
			}

			if (shipConfigInfo.SuperEquipId != 0)
			{
                var spConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipInfo(shipConfigInfo.SuperEquipId);
                if (spConfig != null)
				{
					// The caller supplies the level, so the player's own license is not consulted
					// here.
					var spRuningConfig = GetSuperEquipRuningInfoByDrivingLicenseLevel(spConfig, level);
					if (spRuningConfig != null)
                    {
                        return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(spRuningConfig.DescStrKey);
                    }
                }
            }
            
            return string.Empty;
        }

        public static ConfigDataShipSuperEquipRunningInfo GetSuperEquipRuningInfoByDrivingLicenseLevel(ConfigDataShipSuperEquipInfo superEquipConfigInfo, int level)
        {
			if (superEquipConfigInfo == null)
			{
				return null;
			}

			// Levels are 1-based, so level 1 reads element 0. Example: with a list of 3 running
			// ids, level 3 reads index 2 and level 4 falls back to DefaultSuperEquipRunningId.
			var index = level - 1;
            var runningId = index < superEquipConfigInfo.DrivingLicenseSuperEquipRunningInfoList.Count
                ? superEquipConfigInfo.DrivingLicenseSuperEquipRunningInfoList[index]
                : superEquipConfigInfo.DefaultSuperEquipRunningId;
            // The caller in this class null-checks the result before reading DescStrKey.
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipRunningInfo(runningId);
        }

        public static string GetSuperWeaponDescByDrivingLicenseLevel(ConfigDataSpaceShipInfo shipConfigInfo, int level)
        {
			if (shipConfigInfo == null)
			{
				return string.Empty;
			}

			if (shipConfigInfo.SuperWeaponId != 0)
			{
                var spWeapon = ConfigDataHelper.ConfigDataLoader.GetConfigDataSuperWeaponInfo(shipConfigInfo.SuperWeaponId);
                if (spWeapon != null)
				{
					// The localized description is used as a format template, and the damage fills
					// placeholder {0}.
					var desc = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(spWeapon.DescStrKey);
					var totalDam = GetSuperWeaponTotalDamageByDrivingLicenseLevel(spWeapon, level);
					// The damage is truncated to a whole number before formatting, e.g. 1234.7 is
					// shown as 1234.
					return string.Format(desc, (int)totalDam);
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// 获取特殊等效装备的描述字符串
        /// </summary>
		public static string GetSuperEquipDescString(ConfigDataSpaceShipInfo shipConfigInfo)
        {
			// Unlike GetSuperEquipDescByDrivingLicenseLevel, the level comes from the player's own
			// license for this ship.
			var spConfig = GetSuperEquipConfigRuningInfo(shipConfigInfo);
            if (spConfig != null)
			{
                return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(spConfig.DescStrKey);
            }
            
            return string.Empty;
        }

        /// <summary>
        /// 获取特殊等效装备的配置
        /// </summary>
        public static ConfigDataShipSuperEquipRunningInfo GetSuperEquipConfigRuningInfo(ConfigDataSpaceShipInfo shipConfigInfo)
        {
			if (shipConfigInfo == null)
			{
				return null;
			}

			int runingId;
            if (shipConfigInfo.SuperEquipId != 0)
            {
                var spConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipInfo(shipConfigInfo.SuperEquipId);
                if (spConfig != null)
                {
                    // The license id is derived from the ship config, and the player's license
                    // record for that id supplies the level.
                    var shipLicenseid = LBDrivingLicense.GetDrivingLicenseIdByShipConfig(shipConfigInfo);
                    var shipLicense = PlayerCtx.GetLBDrivingLicense().GetDrivingLicense(shipLicenseid);
                    if (shipLicense != null)
                    {
                        var index = shipLicense.GetLevel() - 1;
						runingId = index < spConfig.DrivingLicenseSuperEquipRunningInfoList.Count
                            ? spConfig.DrivingLicenseSuperEquipRunningInfoList[index]
                            : spConfig.DefaultSuperEquipRunningId;
                    }
                    else
                    {
                        // A player without this ship's license gets the default running entry, the
                        // same as a level beyond the end of the list.
                        runingId = spConfig.DefaultSuperEquipRunningId;
                    }

                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipRunningInfo(runingId);
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// 获取强特殊等效武器的描述字符串
        /// </summary>
        public static string GetSuperWeaponDescString(ConfigDataSuperWeaponInfo superWeaponInfo, ConfigDataSpaceShipInfo shipConfigInfo)
        {
            if (shipConfigInfo != null)
            {
                var descStr = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(superWeaponInfo.DescStrKey);
                // GetSuperWeaponTotalDamage has already dropped the fraction, so invariant-culture
                // ToString prints digits with no decimal separator, e.g. "360".
                var totalDam = GetSuperWeaponTotalDamage(superWeaponInfo, shipConfigInfo);
                    return string.Format(descStr, totalDam.ToString(CultureInfo.InvariantCulture));
            }

            return string.Empty;
        }
        
        /// <summary>
        /// 获取强特殊等效武器的伤害值
        /// </summary>
        public static float GetSuperWeaponTotalDamage(ConfigDataSuperWeaponInfo superWeapon, ConfigDataSpaceShipInfo shipConfigInfo)
        {
			if (superWeapon == null)
			{
				return 0f;
			}

			// Stays zero, so only base damage is used, when the ship config is null, the player
			// lacks the license, or the level is past the end of DrivingLicenseDamageMulti.
			var damageMulti = 0f;

            if (shipConfigInfo != null)
            {
                var shipLicenseId = LBDrivingLicense.GetDrivingLicenseIdByShipConfig(shipConfigInfo);
                var shipLicense = PlayerCtx.GetLBDrivingLicense().GetDrivingLicense(shipLicenseId);
                if (shipLicense != null)
                {
                    var index = shipLicense.GetLevel() - 1;
                    if (index < superWeapon.DrivingLicenseDamageMulti.Count)
                    {
                        // Level N reads bonus N-1. Example: level 2 with bonuses [0.1, 0.2] uses
                        // 0.2.
                        damageMulti = superWeapon.DrivingLicenseDamageMulti[index];
                    }
                }
            }
                
            //伤害值显示成整数
            var totalDam = superWeapon.DamageBasic * (1 + damageMulti);

            // Laser weapons are further scaled by a factor computed from their laser damage
            // config. Example: DamageBasic 100 with bonus 0.2 gives 120, and a laser factor of 3
            // then gives 360.
            if (superWeapon.Category == WeaponCategory.WeaponCategory_Laser)
            {
                var laserInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataLaserDamageInfo(superWeapon.LaserDamageInfoId);
                totalDam = totalDam*
                           CommonLogicUtil.CalcLaserDamageMultiForWaveGroupDamage(laserInfo);
            }

            //容错，策划要求只显示整数
            return (int)totalDam;
        }

        /// <summary>
        /// 获取强特殊等效武器的伤害值
        /// </summary>
        public static float GetSuperWeaponTotalDamageByDrivingLicenseLevel(ConfigDataSuperWeaponInfo superWeapon, int level)
        {
	        // Same calculation as GetSuperWeaponTotalDamage, but the level is passed in and the
	        // result keeps its fraction. GetSuperWeaponDescByDrivingLicenseLevel truncates it when
	        // formatting.
	        if (superWeapon == null)
	        {
		        return 0f;
            }

			var damageMulti = 0f;

            var index = level - 1;
            if (index < superWeapon.DrivingLicenseDamageMulti.Count)
            {
                damageMulti = superWeapon.DrivingLicenseDamageMulti[index];
            }
                
            var totalDam = superWeapon.DamageBasic * (1 + damageMulti);

            if (superWeapon.Category == WeaponCategory.WeaponCategory_Laser)
            {
                var laserInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataLaserDamageInfo(superWeapon.LaserDamageInfoId);
                totalDam = totalDam *
                           CommonLogicUtil.CalcLaserDamageMultiForWaveGroupDamage(laserInfo);
            }

            return totalDam;
        }

        /// <summary>
        /// These path helpers pass their arguments straight to CommonLogicUtil with no extra logic.
        /// </summary>
        public static string GetShipArtResFullPath(string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetShipArtResFullPath(resPrefix, confResPath);
        }

		/// <summary>
		/// 拼装战舰LOD0模型的资源的完整路径
		/// </summary>
		public static string GetShipArtLOD0ResFullPath(string resPrefix, string confResPath)
		{
			return CommonLogicUtil.GetShipArtLOD0ResFullPath(resPrefix, confResPath);
		}

        public static string GetWeaponArtResFullPath(string resPrefix, GrandFaction grandFaction, string confResPath)
        {
            return CommonLogicUtil.GetWeaponArtResFullPath(resPrefix, grandFaction, confResPath);
        }

        public static string GetShipEffectArtResFullPath(string confResPath)
        {
            return CommonLogicUtil.GetShipEffectArtResFullPath(confResPath);
        }

        public static string GetShipName(LogicBlockShipCompStaticBasicCtxClient shipCtx)
        {
            // Stays null when shipCtx is null or GetShipName returns false. Otherwise the name
            // read from the context is treated as a string-table key and replaced by its localized
            // text.
            string nameS = null;
            if (shipCtx != null)
            {
                if (shipCtx.GetShipName(out nameS))
                {
                    nameS = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameS);
                }
            }

            return nameS;
        }
        
        public static int GetShipWithScanEquipHangarIndex()
        {
            // -1 is returned when no qualifying ship is found.
            var shipIdx = -1;

            var isStayWithMotherShipNow = PlayerCtx.GetLBCharacter().IsStayWithMotherShip();

            // At the mother ship every hangar ship is a candidate, but away from it only the
            // current ship is considered.
            if (isStayWithMotherShipNow)
            {
                var shipIdxList = PlayerCtx.GetLBShipHangars().GetShipHangarList();
                // The loop never breaks, so the last qualifying ship in hangar list order decides
                // the index.
                foreach (var shipItem in shipIdxList)
                {
                    if (shipItem != null && shipItem.GetLBStaticBasicCtx().GetShipDestroyState() ==
                        ShipDestroyState.NotDestroyed)
                    {
                        var shipCtx =
                            (LogicBlockShipCompStaticBasicCtxClient) shipItem.GetLBStaticBasicCtx();

                        // Hangar ships lacking CPU or power for takeoff, or whose license the
                        // player does not hold, are skipped.
                        if (!shipCtx.IsCPUEnough4TackOff() || !shipCtx.IsPowerEnough4TackOff())
                            continue;
                        
                        var drivingLicenseInfo = PlayerCtx.GetLBDrivingLicense().GetDrivingLicense(shipCtx.GetDrivingLicenseId());
                        if (drivingLicenseInfo == null)
                            continue;
                        
                        if (ShipUIHelper.ChechShipHasSpaceSignalScanEquip(shipItem))
                        {
                            shipIdx = shipItem.GetHangarIndex();
                        }
                    }
                }
            }
            else
            {
                var ship = PlayerCtx.GetLBCharacter().GetCurrShip();
                // The current ship is checked only for destruction state and scan equipment,
                // without the CPU, power and license checks applied to hangar ships.
                if (ship != null && ship.GetLBStaticBasicCtx().GetShipDestroyState() == ShipDestroyState.NotDestroyed && ShipUIHelper.ChechShipHasSpaceSignalScanEquip(ship))
                {
                    shipIdx = ship.GetHangarIndex();
                }
            }

            return shipIdx;
        }

        public static bool ChechShipHasSpaceSignalScanEquip(ILBStaticPlayerShip currShip)
        {
            var midSlotGroups =
                currShip.GetLBWeaponEquip().GetMiddleSlotGroups();
            foreach (var slotGroup in midSlotGroups)
            {
                // Null or empty slot groups are skipped. Any remaining middle-slot group whose
                // equip type maps to a signal type other than None makes the result true.
                if (slotGroup == null || slotGroup.IsGroupEmpty())
                    continue;

                var curType = PlayerCtx.GetLBSpaceSignal()
                    .MapEquipTypeToSignalType(slotGroup.GetEquipType());
                if (curType != SignalType.None)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Read from GameManager on every access, so it always reflects the current player context.
        /// </summary>
        private static ProjectXPlayerContext PlayerCtx =>
            GameManager.Instance.PlayerContext as ProjectXPlayerContext;
    }
}
