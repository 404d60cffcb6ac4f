// Stand-in for the game server: a new character's reset (name, faction, profession, avatar) and the character screens' properties.
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;

namespace GameServer
{
    public partial class AccountStore
    {
        // Read from the data folder on the first reset.
        private PlayerAvatars m_avatars;

        // ConfigDataCharProfessionInfo by profession, read from the data folder on first use.
        private Dictionary<int, ConfigDataCharProfessionInfo> m_professions;

        /// <summary>
        /// Gives the character the properties its profession starts with (the profession's config
        /// row, the auto-add level of the config constants).
        /// </summary>
        private void InitCharacterProperties(PlayerCharacter character)
        {
            character.InitCharacterProperties(GetProfession(character.Profession), m_constants.Get(ConfigableConstId.ConfigableConstId_PropertiesAutoAddPlayerLevel));
        }

        private ConfigDataCharProfessionInfo GetProfession(int professionId)
        {
            if (m_professions == null)
            {
                m_professions = new Dictionary<int, ConfigDataCharProfessionInfo>();
                foreach (var row in ConfigDataFiles.ReadRows<ConfigDataCharProfessionInfo>(m_settings.FindDataRoot(), "ConfigDataCharProfessionInfo.asset", line => { }))
                {
                    m_professions[row.ID] = row;
                }
            }
            ConfigDataCharProfessionInfo profession;
            m_professions.TryGetValue(professionId, out profession);
            return profession;
        }

        // ConfigDataCharLevelInfo by level, read from the data folder on first use.
        private Dictionary<int, ConfigDataCharLevelInfo> m_levels;

        /// <summary>
        /// Experience the character gains, as the client's LogicBlockCharacterBase.OnAddExp adds
        /// it when PlayerExpAddNtf tells it: level by level while it reaches the level's LevelUpExp
        /// and a next level is in the config; a level gained gives the profession's points as
        /// LogicBlockCharacterBasicPropertiesBase.OnLevelUp does (below the auto-add level its
        /// AutoAddProperties, from it on LeveUpPropertiesFree4Add free points). Returns the
        /// experience taken: 0 at the top level, where nothing is added.
        /// </summary>
        public uint AddExp(Account account, uint exp)
        {
            lock (m_lock)
            {
                var character = account.Character;
                if (m_levels == null)
                {
                    m_levels = new Dictionary<int, ConfigDataCharLevelInfo>();
                    foreach (var row in ConfigDataFiles.ReadRows<ConfigDataCharLevelInfo>(m_settings.FindDataRoot(), "ConfigDataCharLevelInfo.asset", line => { }))
                    {
                        m_levels[row.ID] = row;
                    }
                }
                ConfigDataCharLevelInfo level;
                if (character == null || exp == 0 || !m_levels.TryGetValue(character.Level, out level) || level.LevelUpExp == 0 || !m_levels.ContainsKey(character.Level + 1))
                {
                    return 0;
                }
                var profession = GetProfession(character.Profession);
                var autoAddLevel = m_constants.Get(ConfigableConstId.ConfigableConstId_PropertiesAutoAddPlayerLevel);
                long levelExp = character.ExpCurr + exp;
                while (levelExp >= level.LevelUpExp)
                {
                    levelExp -= level.LevelUpExp;
                    character.Level++;
                    if (profession != null && character.Level < autoAddLevel)
                    {
                        foreach (var item in profession.AutoAddProperties)
                        {
                            var id = PlayerCharacter.BasicPropertiesId(item.ProtertyId);
                            character.BasicProperties[id] = character.GetBasicPropertiesById(id) + item.Point;
                        }
                    }
                    else if (profession != null)
                    {
                        character.FreeBasicProperties += profession.LeveUpPropertiesFree4Add;
                    }
                    if (!m_levels.TryGetValue(character.Level, out level) || level.LevelUpExp == 0 || !m_levels.ContainsKey(character.Level + 1))
                    {
                        levelExp = 0;
                        break;
                    }
                }
                character.ExpCurr = (uint)levelExp;
                character.LevelMiscVersion++;
                character.PropertiesBasicVersion++;
                return exp;
            }
        }

        /// <summary>
        /// Learns a level of a passive skill by the client's rules (LogicBlockCharacterSkillBase.
        /// CheckLearnSkill, in its order: the skill -165, the level -166, the player's level -167,
        /// the bind money -194, a level held already -164, the skills it depends on -169, the
        /// techs -196 (the stand-in keeps none), the base property -170), then pays its bind money
        /// as the client's LearnSkill does (with learn false only the checks). Returns 0 or the
        /// error code, nothing changed.
        /// </summary>
        public int LearnSkill(Account account, int skillId, int level, bool learn = true)
        {
            lock (m_lock)
            {
                var character = account.Character;
                LoadSkillRows();
                ConfigDataPassiveSkillInfo skill;
                ConfigDataPassiveSkillLevelInfo levelInfo = null;
                int held;
                if (character == null || !m_skills.TryGetValue(skillId, out skill))
                {
                    return -165;
                }
                if (level <= 0 || level > skill.LevelInfoIdList.Count || !m_skillLevels.TryGetValue(skill.LevelInfoIdList[level - 1], out levelInfo))
                {
                    return -166;
                }
                if (levelInfo.PlayerLevelRequire > character.Level)
                {
                    return -167;
                }
                var licence = (skill.Flag & (int)SkillFlag.IsDrivingLicense) != 0;
                if (!licence && levelInfo.BindMoneyCost > 0 && (ulong)levelInfo.BindMoneyCost > character.BindMoney)
                {
                    return -194;
                }
                if (character.PassiveSkills.TryGetValue(skillId, out held) && held >= level)
                {
                    return -164;
                }
                foreach (var depend in levelInfo.DependPassiveSkillList)
                {
                    if (!character.PassiveSkills.TryGetValue(depend.Id, out held) || held < depend.Level)
                    {
                        return -169;
                    }
                }
                if (levelInfo.DependTechList.Count > 0)
                {
                    return -196;
                }
                if (character.GetBasicPropertiesById(PlayerCharacter.BasicPropertiesId(levelInfo.DependPropertiesBasicId)) < levelInfo.DependPropertiesBasicValue)
                {
                    return -170;
                }
                if (!learn)
                {
                    return 0;
                }
                character.PassiveSkills[skillId] = level;
                character.SkillVersion++;
                if (levelInfo.BindMoneyCost != 0)
                {
                    character.ChangeCurrency(CurrencyType.CurrencyType_BindMoney, -levelInfo.BindMoneyCost);
                }
                return 0;
            }
        }

        /// <summary>
        /// Unlocks the first locked chip scheme by the client's rule (LogicBlockCharacterChipBase.
        /// CheckChipUnLock): the second scheme costs ConfigableConst 195 trade money, a later one
        /// 196; without it -198, none left to unlock int.MinValue. The money is paid, as the
        /// client's ChipSchemeUnlock pays the ack's NeedTradeMoney.
        /// </summary>
        public int UnlockChipScheme(Account account, out int needTradeMoney)
        {
            lock (m_lock)
            {
                needTradeMoney = 0;
                var character = account.Character;
                var scheme = character != null ? character.ChipSchemes.Find(s => !s.UnLock) : null;
                if (scheme == null)
                {
                    return int.MinValue;
                }
                needTradeMoney = m_constants.Get(scheme.Index != 1 ? ConfigableConstId.ConfigableConstId_ChipSchemeUnlockTradeMoneyCost3 : ConfigableConstId.ConfigableConstId_ChipSchemeUnlockTradeMoneyCost2);
                if (character.TradeMoney < (ulong)needTradeMoney)
                {
                    return -198;
                }
                character.ChangeCurrency(CurrencyType.CurrencyType_TradeMoney, -needTradeMoney);
                scheme.UnLock = true;
                character.ChipSlotVersion++;
                return 0;
            }
        }

        /// <summary>
        /// Makes an unlocked scheme other than the current one current (the client's
        /// CheckSchemeSwitch); otherwise int.MinValue, as the client's check answers.
        /// </summary>
        public int SwitchChipScheme(Account account, int index)
        {
            lock (m_lock)
            {
                var character = account.Character;
                if (character == null || index < 0 || index >= character.ChipSchemes.Count || index == character.CurrChipSchemeIndex || !character.ChipSchemes[index].UnLock)
                {
                    return int.MinValue;
                }
                character.CurrChipSchemeIndex = index;
                character.ChipSlotVersion++;
                return 0;
            }
        }

        // The chips of ConfigDataCharChipInfo by id, read from the data folder on first use.
        private Dictionary<int, ConfigDataCharChipInfo> m_chips;

        public bool IsChip(int configId)
        {
            lock (m_lock)
            {
                if (m_chips == null)
                {
                    m_chips = new Dictionary<int, ConfigDataCharChipInfo>();
                    foreach (var row in ConfigDataFiles.ReadRows<ConfigDataCharChipInfo>(m_settings.FindDataRoot(), "ConfigDataCharChipInfo.asset", line => { }))
                    {
                        m_chips[row.ID] = row;
                    }
                }
                return m_chips.ContainsKey(configId);
            }
        }

        /// <summary>
        /// Puts the chip of an item store slot into a chip slot of the current scheme by the
        /// client's rule (LogicBlockCharacterChipBase.CheckChipSet: the slot -172, its row -175,
        /// its level -176, the store slot -173, a chip in it -174): one chip leaves the store and a
        /// chip the slot held goes back into it (returned gets its update).
        /// </summary>
        public int SetChip(Account account, int slotIndex, int itemStoreIndex, List<ProStoreItemUpdateInfo> returned, out ProCharChipSlotInfo slot)
        {
            lock (m_lock)
            {
                slot = null;
                var character = account.Character;
                if (character == null || slotIndex < 0 || slotIndex >= PlayerCharacter.ChipSlotCount)
                {
                    return -172;
                }
                LoadChipSlots();
                ConfigDataCharChipSlotInfo slotConf;
                if (!m_chipSlots.TryGetValue(slotIndex + 1, out slotConf))
                {
                    return -175;
                }
                if (slotConf.DependLevel > character.Level)
                {
                    return -176;
                }
                var item = character.StoreItems.Find(i => i.Index == itemStoreIndex);
                if (item == null)
                {
                    return -173;
                }
                if (item.ItemType != (int)StoreItemType.StoreItemType_Chip || item.Count <= 0 || item.Flag != 0 || !IsChip(item.ConfigId))
                {
                    return -174;
                }
                slot = character.ChipSchemes[character.CurrChipSchemeIndex].ChipSlotList[slotIndex];
                if (slot.ChipId != 0)
                {
                    returned.AddRange(character.ChangeItemCount(StoreItemType.StoreItemType_Chip, slot.ChipId, 1));
                }
                item.Count--;
                item.Version++;
                character.ItemStoreVersion++;
                slot.ChipId = item.ConfigId;
                slot.RandomBuf = 0;
                character.ChipSlotVersion++;
                return 0;
            }
        }

        /// <summary>
        /// Takes the chip of a chip slot of the current scheme back into the item store (the
        /// client's CheckChipUnSet: an empty or unknown slot -172).
        /// </summary>
        public int UnSetChip(Account account, int slotIndex, List<ProStoreItemUpdateInfo> returned)
        {
            lock (m_lock)
            {
                var character = account.Character;
                if (character == null || slotIndex < 0 || slotIndex >= PlayerCharacter.ChipSlotCount
                    || character.ChipSchemes[character.CurrChipSchemeIndex].ChipSlotList[slotIndex].ChipId == 0)
                {
                    return -172;
                }
                var slot = character.ChipSchemes[character.CurrChipSchemeIndex].ChipSlotList[slotIndex];
                returned.AddRange(character.ChangeItemCount(StoreItemType.StoreItemType_Chip, slot.ChipId, 1));
                slot.ChipId = 0;
                slot.RandomBuf = 0;
                character.ChipSlotVersion++;
                return 0;
            }
        }

        private Dictionary<int, ConfigDataCharChipSlotInfo> m_chipSlots;

        private void LoadChipSlots()
        {
            if (m_chipSlots == null)
            {
                m_chipSlots = new Dictionary<int, ConfigDataCharChipSlotInfo>();
                foreach (var row in ConfigDataFiles.ReadRows<ConfigDataCharChipSlotInfo>(m_settings.FindDataRoot(), "ConfigDataCharChipSlotInfo.asset", line => { }))
                {
                    m_chipSlots[row.ID] = row;
                }
            }
        }

        private Dictionary<int, ConfigDataPassiveSkillInfo> m_skills;
        private Dictionary<int, ConfigDataPassiveSkillLevelInfo> m_skillLevels;

        // The skill rows, read from the data folder on first use.
        private void LoadSkillRows()
        {
            if (m_skills == null)
            {
                m_skills = new Dictionary<int, ConfigDataPassiveSkillInfo>();
                m_skillLevels = new Dictionary<int, ConfigDataPassiveSkillLevelInfo>();
                foreach (var row in ConfigDataFiles.ReadRows<ConfigDataPassiveSkillInfo>(m_settings.FindDataRoot(), "ConfigDataPassiveSkillInfo.asset", line => { }))
                {
                    m_skills[row.ID] = row;
                }
                foreach (var row in ConfigDataFiles.ReadRows<ConfigDataPassiveSkillLevelInfo>(m_settings.FindDataRoot(), "ConfigDataPassiveSkillLevelInfo.asset", line => { }))
                {
                    m_skillLevels[row.ID] = row;
                }
            }
        }

        /// <summary>
        /// Spends the character's free points on its base properties as CharBasicPropertiesAddReq
        /// asks, by the client's own rules (LogicBlockCharacterBasicPropertiesBase): 0, or its error
        /// code and nothing spent.
        /// </summary>
        public int AddBasicProperties(Account account, CharBasicPropertiesAddReq req)
        {
            lock (m_lock)
            {
                var character = account.Character;
                if (character == null)
                {
                    return ErrorCode.ErrCodeUpdatePlayerInfoError;
                }
                int errCode;
                if (!new CharacterBasicProperties(character).AddBasicPropertiesById(req.PropertiesIdList, req.CountList, out errCode))
                {
                    return errCode;
                }
                character.PropertiesBasicVersion++;
                return 0;
            }
        }

        /// <summary>
        /// CharBasicPropertiesClearReq as the client's ClearBasicProperties does it: a character
        /// below the auto-add level is refused (-199), one without an item of
        /// PropertiesClearItemConfigId in the item store too (-163); else the item is used up, the
        /// properties are the profession's again with the free points of the level
        /// (ResetBasicProperties), and the passive skills but the driving licence's are forgotten
        /// with the bind money of every learnt level back (LogicBlockCharacterSkillBase.
        /// ClearAllPassiveSkill). The client takes the same on the ack.
        /// </summary>
        public int ClearBasicProperties(Account account)
        {
            lock (m_lock)
            {
                var character = account.Character;
                if (character == null)
                {
                    return ErrorCode.ErrCodeUpdatePlayerInfoError;
                }
                var autoAddLevel = m_constants.Get(ConfigableConstId.ConfigableConstId_PropertiesAutoAddPlayerLevel);
                if (character.Level < autoAddLevel)
                {
                    return ErrorCode.ErrCodePlayerBasicPropertyClearLevelError;
                }
                var itemId = m_constants.Get(ConfigableConstId.ConfigableConstId_PropertiesClearItemConfigId);
                if (character.GetItemCount(StoreItemType.StoreItemType_Normal, itemId) <= 0)
                {
                    return ErrorCode.ErrCodePlayerBasicPropertyClearItemError;
                }
                character.ChangeItemCount(StoreItemType.StoreItemType_Normal, itemId, -1);
                character.ResetBasicProperties(GetProfession(character.Profession), autoAddLevel);
                LoadSkillRows();
                var refund = 0;
                foreach (var skill in new List<KeyValuePair<int, int>>(character.PassiveSkills))
                {
                    ConfigDataPassiveSkillInfo row;
                    if (!m_skills.TryGetValue(skill.Key, out row))
                    {
                        continue;
                    }
                    for (var i = 0; i < skill.Value && i < row.LevelInfoIdList.Count; i++)
                    {
                        ConfigDataPassiveSkillLevelInfo levelRow;
                        if (m_skillLevels.TryGetValue(row.LevelInfoIdList[i], out levelRow))
                        {
                            refund += levelRow.BindMoneyCost;
                        }
                    }
                    if ((row.Flag & (int)SkillFlag.IsDrivingLicense) == 0)
                    {
                        character.PassiveSkills.Remove(skill.Key);
                    }
                }
                character.SkillVersion++;
                character.ChangeCurrency(CurrencyType.CurrencyType_BindMoney, refund);
                return 0;
            }
        }

        /// <summary>
        /// The client's properties logic block over the server's character.
        /// </summary>
        private class CharacterBasicProperties : LogicBlockCharacterBasicPropertiesBase
        {
            public CharacterBasicProperties(ICharacterPropertiesDataContainer dc)
            {
                m_dc = dc;
            }
        }

        /// <summary>
        /// Gives the account's character what ResetCharactorInfoReq asks: the name (checked as at
        /// creation and free unless the character holds it), a faction, a profession and gender,
        /// and an avatar that the config allows for them. A change of faction moves the character
        /// to that faction's start station and renews the sections that hold its base. A character
        /// that has completed the reset's guide group is refused. The answer is 0 or an ErrorCode
        /// of the create-character block; on 0 the character is changed.
        /// </summary>
        public int ResetCharacter(Account account, ResetCharactorInfoReq req)
        {
            lock (m_lock)
            {
                var character = account.Character;
                // The reset is a new character's, once: the screen that sends it saves the guide
                // group that marks it done, and a character past that group keeps what it has.
                if (character == null || character.UserGuideCompletedGroups.Contains(ResetCharacterInfoUITask.ResetCharacterUserGuideGroupId))
                {
                    return ErrorCode.ErrCodeUpdatePlayerInfoError;
                }
                var nameResult = CheckPlayerName(req.PlayerName);
                if (nameResult != (int)CreateCharactorReq.CreateCharactorResult.OKResult)
                {
                    return nameResult;
                }
                if (m_characterNames.Contains(req.PlayerName) && !string.Equals(req.PlayerName, character.Name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return ErrorCode.ErrCodePlayerNameExisted;
                }
                var choiceResult = CheckCharacterChoice(req.GrandFaction, req.Profession, req.Gender);
                if (choiceResult != 0)
                {
                    return choiceResult;
                }
                if (m_avatars == null)
                {
                    m_avatars = PlayerAvatars.Load(m_settings.FindDataRoot(), line => { });
                }
                if (!m_avatars.Allows(req.AvatarId, (GrandFaction)req.GrandFaction, (ProfessionType)req.Profession, (GenderType)req.Gender))
                {
                    return ErrorCode.ErrCodeCreateCharInitPlayerError;
                }

                m_characterNames.Remove(character.Name);
                m_characterNames.Add(req.PlayerName);
                character.Name = req.PlayerName;
                character.Profession = req.Profession;
                InitCharacterProperties(character);
                character.Gender = req.Gender;
                character.AvatarId = req.AvatarId;
                if (character.GrandFaction != req.GrandFaction)
                {
                    character.GrandFaction = req.GrandFaction;
                    GalaxyStartLocations.StartLocation start;
                    if (m_galaxy.TryGetStartLocation((GrandFaction)req.GrandFaction, out start) && start.SpaceStationId != character.SpaceStationId)
                    {
                        character.SolarSystemId = start.SolarSystemId;
                        character.SpaceStationId = start.SpaceStationId;
                        character.BaseSolarSystemId = start.SolarSystemId;
                        character.BaseStationId = start.SpaceStationId;
                        character.SpaceBasicVersion++;
                        character.MotherShipBasicVersion++;
                    }
                }
                return (int)CreateCharactorReq.CreateCharactorResult.OKResult;
            }
        }
    }
}
