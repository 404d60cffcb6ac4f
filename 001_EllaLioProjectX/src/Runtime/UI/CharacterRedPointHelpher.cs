/*
 * Static checks that decide whether character-screen red-dot hints should appear. Some read live
 * player state through the current player context: free property points, chip slots that can be
 * filled from the item store, and learnable passive skills. Others read integer flags in client
 * player prefs, where a value above zero means the hint shows. ShowCharacterRedPoint combines the
 * chip, property point, kill record, driving licence and character skill checks.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class CharacterRedPointHelpher
    {
		#region PropertyPoint
        /// <summary>
        /// Shows the hint whenever at least one basic property point is unallocated.
        /// </summary>
        public static bool ShowPropertyPointRedPoint()
        {
            return PlayerCtx.GetLBCharacterBasicProperties().GetFreeBasicProperties() > 0;
        }
        #endregion

        #region KillRecord

        public static bool ShowKillRecordRedPoint()
        {
            // Any stored value above zero shows the hint. A missing key is treated as not showing
            // only if the prefs getter returns 0 for it.
            return CommonUIUtil.GetClientPlayerPrefsInt("KillRecordeRedPointState") > 0;
        }

        /// <summary>
        /// Passing true stores 1 and false stores 0. ShowKillRecordRedPoint reads the same key, so
        /// true makes it return true.
        /// </summary>
        public static void SetKillRecordUnReadState(bool readed)
        {
            int val = 0;
            if (readed)
            {
                val = 1;
            }
            CommonUIUtil.SetClientPlayerPrefsInt("KillRecordeRedPointState", val);
        }

        #endregion

        #region BeKilledRecord
        public static bool ShowBeKilledRecordRedPoint()
        {
            return CommonUIUtil.GetClientPlayerPrefsInt("BeKilledRecordeRedPointName") > 0;
        }

        public static void SetBeKilledRecordUnReadState(bool readed)
        {
            int val = 0;
            if (readed)
            {
                val = 1;
            }
            CommonUIUtil.SetClientPlayerPrefsInt("BeKilledRecordeRedPointName", val);
        }
        #endregion

        #region GuildWar

        public static bool IsShowGuildWarRedPoint()
        {
            return CommonUIUtil.GetClientPlayerPrefsInt("GuildWarButtonRedPointName") > 0;
        }

        public static void SetGuildWarUnReadState(bool readed)
        {
            int val = 0;
            if (readed)
            {
                val = 1;
            }
            CommonUIUtil.SetClientPlayerPrefsInt("GuildWarButtonRedPointName", val);
        }

        #endregion

        #region Chip

        /// <summary>
        /// A slot qualifies only if three checks pass in order: the player's level has reached the
        /// slot's DependLevel, the slot is empty, and the store holds a chip of the slot's
        /// category.
        /// </summary>
        static public bool IsChipSlotCanEquip(LBCharChipSlot chipSlot)
        {
            ConfigDataCharChipSlotInfo slotConf = chipSlot.GetChipSlotConfInfo();
            if(slotConf.DependLevel > PlayerCtx.GetLBCharacter().GetLevel())
            {
                return false;
            }

            // A slot that already has a chip configured never needs the hint, so the store search
            // is skipped.
            if(chipSlot.GetChipConfInfo() != null)
            {
                return false;
            }

            // The one filter accepts only store items of chip type whose chip config category
            // equals the slot's ChipCategory. Items without a chip config are rejected.
            List<System.Func<ILBStoreItemClient, bool>> filters = new List<System.Func<ILBStoreItemClient, bool>>()
            {
                (storeItem) =>
                {
                    if (storeItem.GetItemType() == StoreItemType.StoreItemType_Chip)
                    {
                        ConfigDataCharChipInfo conf = storeItem.GetConfigInfo<ConfigDataCharChipInfo>();
                        if (conf != null)
                        {
                            if (conf.Category == slotConf.ChipCategory)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            };
            LogicBlockItemStoreClient storeClient = PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            // Any matching item, even one, is enough to report that the slot can be equipped.
            return storeClient.GetFilteredItemList(filters).Count > 0;
        }
		#endregion
		#region DrivingLiscene

		/// <summary>
		/// Returns true as soon as any driving licence skill can have its next level learned, and
		/// false if the feature is not open.
		/// </summary>
		public static bool ShowDrivingLisceneRedPoint()
        {
            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_DriveLicense))
            {
                return false;
            }

            LogicBlockCharacterSkillClient skillClient = PlayerCtx.GetLBCharacterSkill() as LogicBlockCharacterSkillClient;
            foreach (var kv in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataPassiveSkillTypeInfo())
            {
                ConfigDataPassiveSkillTypeInfo passiceSkillTypeInfo = kv.Value;
                // Skill types whose faction is None or RS are skipped before any of their skills
                // are examined.
                if (passiceSkillTypeInfo.GrandFaction == GrandFaction.GrandFaction_None)
                {
                    continue;
                }

                if (passiceSkillTypeInfo.GrandFaction == GrandFaction.GrandFaction_RS)
                {
                    continue;
                }

                foreach (int skillId in passiceSkillTypeInfo.SkillIdListForSkillTree)
                {
                    ConfigDataPassiveSkillInfo passiveSkillInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(skillId);

                    ConfigDataDrivingLicenseInfo drivingLicenseInfoConfig =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(skillId);
                    // Skills with no driving licence config are not licences and are ignored.
                    if (drivingLicenseInfoConfig == null)
                    {
                        continue;
                    }

                    ShipType shipType = drivingLicenseInfoConfig.Type;
                    // Licences for the listed ship types never raise this hint.
                    if (shipType == ShipType.ShipType_None ||
                        shipType == ShipType.ShipType_Carrier ||
                        shipType == ShipType.ShipType_Flagship ||
                        shipType == ShipType.ShipType_Building ||
                        shipType == ShipType.ShipType_Industry)
                    {
                        continue;
                    }
                    // The level to test is one above the learned level, or 1 for a skill not yet
                    // learned. For example, a skill at level 2 is tested at level 3.
                    int nextLevel = 1;
                    LBPassiveSkill oldSkill = skillClient.GetPassiveSkill(passiveSkillInfo.ID);
                    if (oldSkill != null)
                    {
                        nextLevel = oldSkill.GetLevel() + 1;
                    }
                    int needMasterLevel, needShipLevel;

                    // Only the result is used here. The required master and ship levels that come
                    // back through the out parameters are ignored.
                    if (skillClient.CheckLearnSkill(skillId, nextLevel, out needMasterLevel, out needShipLevel))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region CharacterSkill

        public static bool ShowCharacterSkillRedPoint()
        {
            if (!PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_CharacterSkill))
            {
                return false;
            }

            LogicBlockCharacterSkillClient skillClient = PlayerCtx.GetLBCharacterSkill() as LogicBlockCharacterSkillClient;
            foreach (var keypair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataPassiveSkillTypeInfo())
            {
                // Skill types with ID 5 or 6 are excluded from this check, as are types with no
                // property category.
                if (keypair.Value.ID == 5 || keypair.Value.ID == 6)
                {
                    continue;
                }
                var passiveSkillTypeInfo = keypair.Value;
                if(passiveSkillTypeInfo.Category == PropertyCategory.PropertyCategory_None)
                {
                    continue;
                }

                // Each skill in the type's tree is tested at its next level, the same way as the
                // driving licence check. The first learnable one ends the search.
                foreach (int skillId in passiveSkillTypeInfo.SkillIdListForSkillTree)
                {
                    ConfigDataPassiveSkillInfo passiveSkillInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(skillId);
                    int nextLevel = 1;
                    LBPassiveSkill oldSkill = skillClient.GetPassiveSkill(passiveSkillInfo.ID);
                    if (oldSkill != null)
                    {
                        nextLevel = oldSkill.GetLevel() + 1;
                    }
                    int needMasterLevel, needShipLevel;

                    if (skillClient.CheckLearnSkill(skillId, nextLevel, out needMasterLevel, out needShipLevel))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region CharacterRedPoint

        /// <summary>
        /// Chip slots are scanned first. The remaining checks are joined with ||, so evaluation
        /// stops at the first one that returns true.
        /// </summary>
        public static bool ShowCharacterRedPoint()
        {
            List<LBCharChipSlot> slots = PlayerCtx.GetLBCharacterChip().GetSlotList();
            foreach(LBCharChipSlot slot in slots)
            {
                if (IsChipSlotCanEquip(slot))
                {
                    return true;
                }
            }

            return ShowPropertyPointRedPoint()
                || ShowKillRecordRedPoint()
                || ShowDrivingLisceneRedPoint()
                || ShowCharacterSkillRedPoint();
        }

        #endregion

        /// <summary>
        /// Every check reads state through this cast of the game manager's context. The checks
        /// assume that context is a ProjectXPlayerContext.
        /// </summary>
        private static ProjectXPlayerContext PlayerCtx
		{
			get
			{
				return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			}
		}
	}
}
