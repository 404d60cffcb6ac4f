/*
 * Wraps one hired NPC captain record (NpcCaptainInfo) with level-up logic, feats, passive skills,
 * buffs and a list of drivable ships, and answers property queries for it. The constructor builds
 * state in a fixed order: basic properties from the level, then feats and their passive skills,
 * then ship entries from the growth line and from ship-type feats, then the current ship, and last
 * the buff container hook and the name. Changes to exp, level, feats, current ship, ship
 * availability and state flags are sent as calls on m_dc, while this class updates its own
 * in-memory lists. Most ship values come from the current ShipInfo and the ship object given
 * through AttachShip, and return zero when either is missing. Static helpers compute basic
 * properties, random level-up growth and driving license levels straight from config data.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    public class LBStaticHiredCaptain : ILBShipCaptain, IPropertiesProvider, ILBPropertiesProvider
    {
        /// <summary>
        /// One drivable ship of the captain. It is either a growth-line step, whose
        /// m_dependShipInfo is the previous step, or an entry built from a ship-type feat, which
        /// sets m_dependFeats and points m_dependShipInfo at a growth-line index.
        /// </summary>
        public class ShipInfo
        {
            public NpcCaptainShipInfo m_avilableShipInfo;
            public int m_npcCaptainShipId;
            public ConfigDataNpcCaptainShipInfo m_npcCaptainShipConf;
            public LBNpcCaptainFeats m_dependFeats;
            public ShipInfo m_dependShipInfo;
            public LBStaticHiredCaptainShipBase m_ship;
            /// <summary>
            /// True once an NpcCaptainShipInfo with the same ship id has been linked, either in
            /// InitShips or in SetShipAvialable.
            /// </summary>
            public bool m_isAvailable
            {
                get
                {
                    return m_avilableShipInfo != null;
                }
            }

            /// <summary>
            /// A ship that is not available always reports false, whatever repair state was sent
            /// for it.
            /// </summary>
            public bool m_needRepair
            {
                get
                {
                    return m_avilableShipInfo != null ? m_avilableShipInfo.m_needRepair : false;
                }
            }
        }

        /// <summary>
        /// Raised with a properties group id. AddExp raises it with group 0, which is the group
        /// holding the four base character properties, and the buff container's own dirty events
        /// are forwarded through OnEventOnPropertiesGroupDirty.
        /// </summary>
        public event Action<int> EventOnPropertiesGroupDirty;

        void IPropertiesProvider.RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            EventOnPropertiesGroupDirty += action;
        }

        void IPropertiesProvider.UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            EventOnPropertiesGroupDirty -= action;
        }

        /// <summary>
        /// Checks for null before invoking because the event has no subscribers until someone
        /// registers through IPropertiesProvider.
        /// </summary>
        private void OnEventOnPropertiesGroupDirty(int groupId)
        {
            if (EventOnPropertiesGroupDirty != null)
                EventOnPropertiesGroupDirty.Invoke(groupId);
        }

        public LBStaticHiredCaptain(NpcCaptainInfo info, IHiredCaptainManagementDataContainer dc, ILBBuffFactory bufFactory)
        {
            m_readOnlyInfo = info;
            m_dc = dc;
            m_bufFactory = bufFactory;
            // Basic properties come only from profession, sub rank and stored level here; random
            // growth from CalcCaptainBasicPropertiesWhenLevelUp is not part of this value.
            m_basicProperties = CalcCaptainBasicProperties(info);
            m_initFeats = new List<LBNpcCaptainFeats>();
            m_additionFeats = new List<LBNpcCaptainFeats>();
            m_shipFeats = new List<LBNpcCaptainFeats>();
            m_shipInfoList = new List<ShipInfo>();
            m_passiveSkillList = new List<LBPassiveSkill>();
            m_bufContainer = new LBBuffContainer(null);
            // Order matters: InitShips walks m_shipFeats filled by InitFeats, and InitCurrShip
            // looks up ids in m_shipInfoList filled by InitShips.
            InitFeats();
            InitShips();
            InitCurrShip();
            ((IPropertiesProvider)m_bufContainer).RegEventOnPropertiesGroupDirty(OnEventOnPropertiesGroupDirty);
            // Name lookup needs the static info only, so it is resolved once and cached in m_name.
            m_name = GetCaptainNameByNameId(GetFirstNameId(), GetLastNameId(), GetGrandFaction());
        }

        /// <summary>
        /// Adds exp, climbing levels while the total reaches each level's LevelUpExp, and returns
        /// how many levels were gained. Example: level 3 with LevelUpExp 100, exp 30, addExp 250,
        /// level 4 needing 150 and level 5 needing 200: 280 becomes 180 at level 4, then 30 at
        /// level 5; UpdateCaptain gets exp 30, level 5, and the method returns 2.
        /// </summary>
        public int AddExp(int addExp, int currPlayerLevel)
        {
            int originLevel = GetLevel();
            int currLevel = GetLevel();
            ulong captainInstanceId = GetInstanceId();

            // The next-level config is loaded only to detect the level cap; a missing next level
            // means the captain cannot climb further.
            ConfigDataNpcCaptainLevelInfo currLevelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(originLevel);
            ConfigDataNpcCaptainLevelInfo nextLevelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(originLevel + 1);
            long currLevelMaxExp = currLevelConf.LevelUpExp;
            // At the cap nothing is stored and the exp is not added at all; the method returns 0
            // without calling m_dc.
            if (currLevelMaxExp == 0 || nextLevelConf == null)
            {
                return 0;
            }

            // Mixed int and long addition gives a long, so the running total does not overflow int
            // even with large stored exp.
            long residue = addExp + GetExp();
            while (residue >= currLevelMaxExp)
            {
                residue -= currLevelMaxExp;
                // The player-level gate is read from the level being left: leaving level L needs
                // the player level to be at least NeedPlayerLevel of level L.
                if (currLevelConf.NeedPlayerLevel <= currPlayerLevel)
                    currLevel += 1;
                else
                {
                    // When gated the captain stays on this level with exp one short of the
                    // threshold, and extra exp is dropped. In the example above with a gate at
                    // level 4, the stored result is level 4 with exp 149.
                    residue = currLevelMaxExp - 1;
                    break;
                }
                // After each level gained the configs are reloaded so the next pass uses the new
                // level's threshold and gate.
                currLevelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(currLevel);
                nextLevelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(currLevel + 1);
                currLevelMaxExp = currLevelConf.LevelUpExp;
                if (currLevelMaxExp == 0 || nextLevelConf == null)
                {
                    // Reaching the cap keeps the level gained but discards any leftover exp.
                    residue = 0;
                    break;
                }
            }

            // The whole result, exp and level, goes out in one call with the current state flags
            // passed through unchanged.
            m_dc.UpdateCaptain(captainInstanceId, residue, currLevel, GetCaptainState());
            if (currLevel > originLevel)
            {
                // Recomputed from m_readOnlyInfo, so the new values reflect whatever level that
                // record holds after the UpdateCaptain call. Group 0 is then reported dirty so
                // property caches holding the base stats are rebuilt.
                m_basicProperties = CalcCaptainBasicProperties(m_readOnlyInfo);
                if (EventOnPropertiesGroupDirty != null)
                    EventOnPropertiesGroupDirty.Invoke(0);
            }

            return currLevel - originLevel;
        }

        /// <summary>
        /// Dry run of AddExp: it makes no m_dc call and changes nothing, and returns the levels
        /// that would be gained while wasteExp reports exp that would be lost to a gate or the cap.
        /// Unlike AddExp it checks only LevelUpExp for the cap, not the next level's config.
        /// </summary>
        public int CheckAddExp(int addExp, int currPlayerLevel, out int wasteExp)
        {
            wasteExp = 0;
            int currLevel = GetLevel();
            ConfigDataNpcCaptainLevelInfo currLevelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(currLevel);
            long currLevelMaxExp = currLevelConf.LevelUpExp;
            int needLevelUpExp = 0;
            // A current level with LevelUpExp 0 is treated as the cap, so every point of addExp
            // counts as waste.
            if (currLevelMaxExp == 0)
            {
                wasteExp = addExp;
                return 0;
            }

            long originExp = GetExp();
            long residue = addExp + GetExp();
            // needLevelUpExp sums the exp actually spent to cross each level. Example: level 3
            // needing 100 with exp 30, addExp 250, level 4 needing 150, level 5 needing 200: the
            // first pass adds 70, the second adds 150, total 220, residue ends at 30.
            while (residue >= currLevelMaxExp)
            {
                residue -= currLevelMaxExp;
                if (currLevelConf.NeedPlayerLevel <= currPlayerLevel)
                {
                    currLevel += 1;
                    // Only the first crossing subtracts the stored exp; originExp is then zero so
                    // later levels count their full threshold.
                    needLevelUpExp += (int)(currLevelMaxExp - originExp);
                    originExp = 0;
                }
                else
                {
                    residue = currLevelMaxExp - 1;
                    // When gated, exp can only fill up to threshold minus one; that kept exp is
                    // counted through residue below, not in needLevelUpExp.
                    originExp = currLevelMaxExp - 1;
                    break;
                }
                // As in AddExp, currLevelConf is refreshed so the NeedPlayerLevel checks above use
                // the new level's config.
                currLevelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(currLevel);
                currLevelMaxExp = currLevelConf.LevelUpExp;
                // Hitting a level with LevelUpExp 0 means the cap; everything not spent on
                // crossing levels is waste.
                if (currLevelMaxExp == 0)
                {
                    residue = 0;
                    wasteExp = addExp - needLevelUpExp;
                    return currLevel - GetLevel();
                }
            }

            // Exp kept on the final level is residue, so waste is what was neither spent nor kept.
            // With the example above, 250 - 220 - 30 = 0; with a gate when leaving level 4,
            // residue becomes 149 and waste is 250 - 70 - 149 = 31.
            if (currLevel > GetLevel())
            {
                wasteExp = addExp - needLevelUpExp - (int)residue;
            }
            else
            {
                // No level gained: the total minus what can be kept is waste. Example: level 3
                // needing 100, exp 30, addExp 250, gate blocking: residue ends at 99 and waste is
                // 30 + 250 - 99 = 181.
                if (currLevelConf.NeedPlayerLevel < currPlayerLevel)
                    wasteExp = 0;
                else
                    wasteExp = (int)GetExp() + addExp - (int)residue;
            }

            return currLevel - GetLevel();
        }

        /// <summary>
        /// Brings both feat lists in line with the given target lists. Each target entry is first
        /// added or raised to its level, then any local feat whose id and level pair no longer
        /// appears in the target is removed. New feats arriving above level 1 are reported in
        /// upgradeFeatsList, not newFeatsList.
        /// </summary>
        public void UpdateAllFeatsInfo(List<IdLevelInfo> additionFeats, List<IdLevelInfo> InitFeats, out List<LBNpcCaptainFeats> newFeatsList, out List<LBNpcCaptainFeats> upgradeFeatsList)
        {
            newFeatsList = new List<LBNpcCaptainFeats>();
            upgradeFeatsList = new List<LBNpcCaptainFeats>();
            // Lookup by id returns the first local match, so a target id listed twice is compared
            // against the same local feat each time.
            foreach (var featsInfo in additionFeats)
            {
                LBNpcCaptainFeats originFeats = GetAdditionFeatsById(featsInfo.ID);
                if (originFeats == null)
                {
                    LBNpcCaptainFeats newFeats = AddAdditionFeats(featsInfo.ID, featsInfo.Level);
                    // This branch tests the requested level, while the init branch below tests the
                    // level of the created feat.
                    if (featsInfo.Level > 1)
                    {
                        upgradeFeatsList.Add(newFeats);
                    }
                    else
                    {
                        newFeatsList.Add(newFeats);
                    }
                }
                else if (originFeats.GetLevel() < featsInfo.Level)
                {
                    // RemoveAddtionFeats returns early for ship-type feats, so for those the old
                    // entry stays in the lists when the new level is added.
                    RemoveAddtionFeats(originFeats);
                    LBNpcCaptainFeats upgradeFeats = AddAdditionFeats(featsInfo.ID, featsInfo.Level);
                    upgradeFeatsList.Add(upgradeFeats);
                }
            }
            foreach (var featsInfo in InitFeats)
            {
                LBNpcCaptainFeats originFeats = GetInitFeatsById(featsInfo.ID);
                if (originFeats == null)
                {
                    LBNpcCaptainFeats newFeats = AddInitFeats(featsInfo.ID, featsInfo.Level);
                    // AddInitFeats returns null when the feats config is missing, after it has
                    // already called m_dc; the entry is then skipped here and added to neither
                    // output list.
                    if (newFeats == null)
                        continue;
                    if (newFeats.GetLevel() > 1)
                    {
                        upgradeFeatsList.Add(newFeats);
                    }
                    else
                    {
                        newFeatsList.Add(newFeats);
                    }
                }
                else if (originFeats.GetLevel() < featsInfo.Level)
                {
                    RemoveInitFeats(originFeats);
                    LBNpcCaptainFeats upgradeFeats = AddInitFeats(featsInfo.ID, featsInfo.Level);
                    upgradeFeatsList.Add(upgradeFeats);
                }
            }
            // Entries to remove are collected first and removed after the loop, because removing
            // from a List<T> while enumerating it with foreach throws InvalidOperationException.
            List<LBNpcCaptainFeats> deleteAdditionFeats = new List<LBNpcCaptainFeats>();
            foreach (LBNpcCaptainFeats featsInfo in m_additionFeats)
            {
                bool include = false;
                // A local feat stays only if some target entry has the same id and the same level;
                // a level mismatch alone marks it for removal.
                foreach (var newInfo in additionFeats)
                {
                    if (featsInfo.GetFeatsId() != newInfo.ID)
                        continue;
                    if (featsInfo.GetLevel() != newInfo.Level)
                        continue;
                    include = true;
                    break;
                }

                if (!include)
                    deleteAdditionFeats.Add(featsInfo);
            }

            List<LBNpcCaptainFeats> deleteInitFeats = new List<LBNpcCaptainFeats>();
            foreach (LBNpcCaptainFeats featsInfo in m_initFeats)
            {
                bool include = false;
                foreach (var newInfo in InitFeats)
                {
                    if (featsInfo.GetFeatsId() != newInfo.ID)
                        continue;
                    if (featsInfo.GetLevel() != newInfo.Level)
                        continue;
                    include = true;
                    break;
                }

                if (!include)
                    deleteInitFeats.Add(featsInfo);
            }

            // Removal goes through RemoveAddtionFeats, so ship-type feats are kept even when
            // absent from the target.
            foreach (LBNpcCaptainFeats featsInfo in deleteAdditionFeats)
            {
                RemoveAddtionFeats(featsInfo);
            }

            foreach (LBNpcCaptainFeats featsInfo in deleteInitFeats)
            {
                RemoveInitFeats(featsInfo);
            }

        }

        /// <summary>
        /// Same add, upgrade and prune steps as UpdateAllFeatsInfo but for addition feats only;
        /// init feats are left as they are.
        /// </summary>
        public void UpdateFeatsInfo(List<IdLevelInfo> additionFeats, out List<LBNpcCaptainFeats> newFeatsList, out List<LBNpcCaptainFeats> upgradeFeatsList)
        {
            newFeatsList = new List<LBNpcCaptainFeats>();
            upgradeFeatsList = new List<LBNpcCaptainFeats>();
            foreach (var featsInfo in additionFeats)
            {
                LBNpcCaptainFeats originFeats = GetAdditionFeatsById(featsInfo.ID);
                if (originFeats == null)
                {
                    LBNpcCaptainFeats newFeats = AddAdditionFeats(featsInfo.ID, featsInfo.Level);
                    if (featsInfo.Level > 1)
                    {
                        upgradeFeatsList.Add(newFeats);
                    }
                    else
                    {
                        newFeatsList.Add(newFeats);
                    }
                }
                else if (originFeats.GetLevel() < featsInfo.Level)
                {
                    RemoveAddtionFeats(originFeats);
                    LBNpcCaptainFeats upgradeFeats = AddAdditionFeats(featsInfo.ID, featsInfo.Level);
                    upgradeFeatsList.Add(upgradeFeats);
                }
            }
            
            List<LBNpcCaptainFeats> deleteAdditionFeats = new List<LBNpcCaptainFeats>();
            foreach (LBNpcCaptainFeats featsInfo in m_additionFeats)
            {
                bool include = false;
                foreach (var newInfo in additionFeats)
                {
                    if (featsInfo.GetFeatsId() != newInfo.ID)
                        continue;
                    if (featsInfo.GetLevel() != newInfo.Level)
                        continue;
                    include = true;
                    break;
                }

                if (!include)
                    deleteAdditionFeats.Add(featsInfo);
            }

            foreach (LBNpcCaptainFeats featsInfo in deleteAdditionFeats)
            {
                RemoveAddtionFeats(featsInfo);
            }

        }

        /// <summary>
        /// Builds feats from the stored record without any m_dc call, because the record already
        /// holds them. Ship-type feats are collected in m_shipFeats here, and their ShipInfo
        /// entries are made later by InitShips.
        /// </summary>
        protected void InitFeats()
        {
            foreach (var featsInfo in m_readOnlyInfo.GetInitFeats())
            {
                var featsConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featsInfo.ID);
                if (featsConf == null)
                    continue;
                // A feat whose config is missing is skipped entirely: no list entry, no passive
                // skill, no buff.
                LBNpcCaptainFeats feats = new LBNpcCaptainFeats(featsConf, featsInfo.Level);
                m_initFeats.Add(feats);
                ActiveFeatsPassiveSkill(feats);
                if (feats.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
                {
                    m_shipFeats.Add(feats);
                }
            }
            // Addition feats go through AddAdditionFeatsImpl, which applies the same config check
            // and skill activation but also skips the m_dc call made by AddAdditionFeats.
            foreach (var featsInfo in m_readOnlyInfo.GetAdditionFeats())
            {
                AddAdditionFeatsImpl(featsInfo.ID, featsInfo.Level);
            }
        }

        public List<LBNpcCaptainFeats> GetInitFeats()
        {
            return m_initFeats;
        }

        public List<LBNpcCaptainFeats> GetAdditionFeats()
        {
            return m_additionFeats;
        }

        /// <summary>
        /// Linear scan returning the first feat with this id, or null.
        /// </summary>
        public LBNpcCaptainFeats GetAdditionFeatsById(int featsId)
        {
            foreach (var feats in m_additionFeats)
            {
                if (feats.GetFeatsId() != featsId)
                    continue;
                return feats;
            }
            return null;
        }

        public LBNpcCaptainFeats GetInitFeatsById(int featsId)
        {
            foreach (var feats in m_initFeats)
            {
                if (feats.GetFeatsId() != featsId)
                    continue;
                return feats;
            }
            return null;
        }

        /// <summary>
        /// Records the feat through m_dc, then adds it locally. Ship-type feats also get a ShipInfo
        /// entry here, since InitShips has already run by the time this is called.
        /// </summary>
        public LBNpcCaptainFeats AddAdditionFeats(int featsId, int level)
        {
            m_dc.AddCaptainFeats(GetInstanceId(), featsId, level);
            var feats = AddAdditionFeatsImpl(featsId, level);
            if (feats.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                InitFeatsShipInfo(feats);
            }
            return feats;
        }

        /// <summary>
        /// Records the init feat through m_dc before checking the config, so a missing config
        /// returns null after the call. Ship-type feats are added to m_shipFeats but no ShipInfo
        /// entry is built here, unlike AddAdditionFeats.
        /// </summary>
        public LBNpcCaptainFeats AddInitFeats(int featsId, int level)
        {
            m_dc.AddCaptainInitFeats(GetInstanceId(), featsId, level);
            var featsConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featsId);
            if (featsConf == null)
                return null;
            LBNpcCaptainFeats feats = new LBNpcCaptainFeats(featsConf, level);
            m_initFeats.Add(feats);
            ActiveFeatsPassiveSkill(feats);
            if(feats.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                m_shipFeats.Add(feats);
            }
            return feats;
        }

        /// <summary>
        /// Ship-type feats are never removed by this method: it returns before the m_dc call, so
        /// lists, skill and buff stay as they are.
        /// </summary>
        public void RemoveInitFeats(LBNpcCaptainFeats feats)
        {
            if (feats.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                return;
            }
            m_dc.RemoveCaptainInitFeats(GetInstanceId(), feats.GetFeatsId());
            DeactiveFeatsPassiveSkill(feats);
            m_initFeats.Remove(feats);
        }

        /// <summary>
        /// Shared by InitFeats and AddAdditionFeats; returns null when the feats config is missing,
        /// leaving every list unchanged.
        /// </summary>
        protected LBNpcCaptainFeats AddAdditionFeatsImpl(int featsId, int level)
        {
            var featsConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featsId);
            if (featsConf == null)
                return null;
            LBNpcCaptainFeats feats = new LBNpcCaptainFeats(featsConf, level);
            m_additionFeats.Add(feats);
            ActiveFeatsPassiveSkill(feats);
            if(feats.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                m_shipFeats.Add(feats);
            }
            return feats;
        }

        /// <summary>
        /// Same rule as RemoveInitFeats: ship-type feats return early and are not removed.
        /// </summary>
        public void RemoveAddtionFeats(LBNpcCaptainFeats feats)
        {
            if (feats.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                return;
            }
            m_dc.RemoveCaptainFeats(GetInstanceId(), feats.GetFeatsId());
            DeactiveFeatsPassiveSkill(feats);
            m_additionFeats.Remove(feats);
        }

        public bool HasFeatsIncludeAllLevel(int featsId)
        {
            return GetFeatsById(featsId) != null;
        }

        public int GetShipFeatsCount()
        {
            return m_shipFeats.Count;
        }

        public List<LBNpcCaptainFeats> GetShipFeats()
        {
            return m_shipFeats;
        }

        /// <summary>
        /// Searches init feats first, so an id present in both lists returns the init entry.
        /// </summary>
        public LBNpcCaptainFeats GetFeatsById(int featsId)
        {
            foreach (var feats in m_initFeats)
            {
                if (feats.GetFeatsId() != featsId)
                    continue;
                return feats;
            }
            foreach (var feats in m_additionFeats)
            {
                if (feats.GetFeatsId() != featsId)
                    continue;
                return feats;
            }
            return null;
        }

        /// <summary>
        /// Picks uniformly among addition feats that are not ship-type and have a next level
        /// (GetFeatsNextLevel not 0). Returns null when none qualify; the candidate list is only
        /// allocated once a candidate is found.
        /// </summary>
        public LBNpcCaptainFeats GetRandomLevelUpableFeats(System.Random rand)
        {
            List<LBNpcCaptainFeats> availableFeats = null;
            foreach (var feats in m_additionFeats)
            {
                if (feats.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
                {
                    continue;
                }
                if (feats.GetFeatsNextLevel() == 0)
                {
                    continue;
                }
                if (availableFeats == null)
                    availableFeats = new List<LBNpcCaptainFeats>();
                availableFeats.Add(feats);
            }
            if (availableFeats != null && availableFeats.Count != 0)
            {
                // Random.Next(n) returns 0 to n - 1, so the index is always valid for the
                // non-empty list.
                var index = rand.Next(availableFeats.Count);
                return availableFeats[index];
            }
            return null;
        }

        /// <summary>
        /// Adds the ship's init passive skill to m_passiveSkillList, keeping one skill per config
        /// id at the highest level. Example: a held skill at level 2 is replaced by level 3 from a
        /// ship but kept when the ship offers level 2 or 1. No buff is created for this skill,
        /// unlike feat skills.
        /// </summary>
        protected void ActiveNpcCaptainShipDriveLisenceSkill(int npcCaptainShipId)
        {
            var npcConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipInfo(npcCaptainShipId);
            if (npcConf == null)
                return;
            // Id 0 means the ship grants no init passive skill.
            if (npcConf.NpcShipInitPassiveSkillId == 0)
                return;
            // Only the first skill with a matching config id is compared and replaced.
            LBPassiveSkill originSkill = null;
            foreach (var skill in m_passiveSkillList)
            {
                if (skill.GetConfId() == npcConf.NpcShipInitPassiveSkillId)
                {
                    originSkill = skill;
                    break;
                }
            }
            if (originSkill != null)
            {
                if (npcConf.NpcShipInitPassiveSkillLevel > originSkill.GetLevel())
                {
                    m_passiveSkillList.Remove(originSkill);
                }
                else
                {
                    return;
                }
            }
            LBPassiveSkill skillForActive = new LBPassiveSkill(npcConf.NpcShipInitPassiveSkillId, npcConf.NpcShipInitPassiveSkillLevel);
            m_passiveSkillList.Add(skillForActive);
        }

        /// <summary>
        /// Creates the skill's buff from its config and attaches it to m_bufContainer, keeping the
        /// buff on the skill so DeactiveFeatsPassiveSkill can detach the same instance. A skill
        /// without buff config is still added to the list.
        /// </summary>
        protected void ActiveFeatsPassiveSkill(LBNpcCaptainFeats feats)
        {
            var skill = feats.GetPassiveSkill();
            if (skill == null)
                return;
            var bufConfInfo = skill.GetBufConfigInfo();
            if(bufConfInfo != null)
            {
                var buf = m_bufFactory.CreateBuf(bufConfInfo.ID, 0u);
                skill.SetActiveBuf(buf);
                m_bufContainer.AttachBuf(buf, null, 0u, 0u, null, 0f, EquipType.EquipType_Max);
            }
            // Adding the skill also makes its driving license visible to
            // GetDrivingLicenseLevelById.
            m_passiveSkillList.Add(skill);
        }

        /// <summary>
        /// Reverses ActiveFeatsPassiveSkill: the skill's buff reference is cleared, the buff
        /// detached, and the skill removed from the list.
        /// </summary>
        protected void DeactiveFeatsPassiveSkill(LBNpcCaptainFeats feats)
        {
            var skill = feats.GetPassiveSkill();
            if (skill == null)
                return;
            LBBufBase buf = skill.GetActiveBuf();
            if (buf != null)
            {
                skill.SetActiveBuf(null);
                m_bufContainer.DetachBuf(buf, false, false);
            }
            m_passiveSkillList.Remove(skill);
        }

        /// <summary>
        /// Builds ShipInfo entries in growth-line order, then appends one per ship-type feat, then
        /// links the stored available ships and grants each one's init skill.
        /// </summary>
        protected void InitShips()
        {
            var shipGrowthLine = GetShipGrowthLineInfo();
            for (int i = 0; i < shipGrowthLine.ShipList.Count; i++)
            {
                var ship = new ShipInfo();
                ship.m_npcCaptainShipId = shipGrowthLine.ShipList[i];
                ship.m_npcCaptainShipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipInfo(ship.m_npcCaptainShipId);
                // Each growth-line step depends on the step before it; step 0 has no dependency.
                if (i != 0)
                {
                    ship.m_dependShipInfo = m_shipInfoList[i - 1];
                }
                m_shipInfoList.Add(ship);
            }
            // Feat ships are appended after all growth-line entries so their dependIndex refers to
            // a growth-line position that already exists.
            var shipFeats = GetShipFeats();
            foreach (var feats in shipFeats)
            {
                InitFeatsShipInfo(feats);
            }
            // Every entry with a matching id is linked, so a ship id on the growth line and also
            // from a feat marks both entries available.
            foreach (var ship in m_readOnlyInfo.m_dynamicInfo.m_availableShipList)
            {
                foreach (var shipInfo in m_shipInfoList)
                {
                    if (shipInfo.m_npcCaptainShipId == ship.m_npcCaptainShipId)
                    {
                        shipInfo.m_avilableShipInfo = ship;
                    }
                }
                // The skill is granted for each stored available ship even when no ShipInfo entry
                // matches its id.
                ActiveNpcCaptainShipDriveLisenceSkill(ship.m_npcCaptainShipId);
            }
        }

        /// <summary>
        /// Picks the current ship from the record; id 0 means none was chosen, so the first
        /// growth-line ship is made available and current. With an empty ship list the id stays 0
        /// and SetCurrShip leaves m_currShip null.
        /// </summary>
        protected void InitCurrShip()
        {
            int currShipId = m_readOnlyInfo.m_dynamicInfo.m_currShipId;
            if (currShipId == 0)
            {
                if (m_shipInfoList.Count != 0)
                {
                    currShipId = m_shipInfoList[0].m_npcCaptainShipId;
                    SetShipAvialable(currShipId);
                }
            }
            // SetCurrShip also sends the id through m_dc, so the default choice above is recorded.
            SetCurrShip(currShipId);

            // 未解锁新船时，生成对象后也需要进入可驾驶记录列表,因为前面的代码不支持没有其他船存在的情况，所以需要这样处理
            if (m_readOnlyInfo.m_dynamicInfo.m_availableShipList.Count == 0)
            {
                SetShipAvialable(currShipId);
            }
        }

        /// <summary>
        /// Builds the ShipInfo for a ship-type feat and appends it to m_shipInfoList. An
        /// out-of-range dependIndex is logged and the entry is still added with no dependency.
        /// </summary>
        protected void InitFeatsShipInfo(LBNpcCaptainFeats feats)
        {
            ShipInfo ship = new ShipInfo();
            ship.m_npcCaptainShipId = feats.GetNpcCaptainShipId();
            ship.m_npcCaptainShipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipInfo(ship.m_npcCaptainShipId);
            ship.m_dependFeats = feats;
            var dependIndex = feats.GetShipDependIndexInGrowthLine();
            if(dependIndex < m_shipInfoList.Count)
            {
                ship.m_dependShipInfo = m_shipInfoList[dependIndex];
            }
            else
            {
                CommonLogHelper.LogImp.ErrorLog(true, "LBStaticHiredCaptain::InitFeatsShip dependIndex={0} error.", dependIndex);
            }
            m_shipInfoList.Add(ship);
        }

        /// <summary>
        /// Loads the growth line config once and caches it; a null result is not cached and is
        /// fetched again on the next call.
        /// </summary>
        public ConfigDataNpcCaptainShipGrowthLineInfo GetShipGrowthLineInfo()
        {
            if(m_captainShipGrowthLineConf != null)
            {
                return m_captainShipGrowthLineConf;
            }
            m_captainShipGrowthLineConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipGrowthLineInfo(
                m_readOnlyInfo.m_staticInfo.m_shipGrowthLineId);
            return m_captainShipGrowthLineConf;
        }

        /// <summary>
        /// Links a ship object to the first entry with this id; later entries with the same id are
        /// left without one, and an unknown id is ignored.
        /// </summary>
        public void AttachShip(int npcCaptainShipId, LBStaticHiredCaptainShipBase ship)
        {
            foreach (var shipInfo in m_shipInfoList)
            {
                if (shipInfo.m_npcCaptainShipId == npcCaptainShipId)
                {
                    shipInfo.m_ship = ship;
                    break;
                }
            }
        }

        public List<ShipInfo> GetShipList()
        {
            return m_shipInfoList;
        }

        /// <summary>
        /// The id is sent through m_dc before the lookup, so an id with no ShipInfo entry is still
        /// sent while m_currShip becomes null.
        /// </summary>
        public void SetCurrShip(int npcCaptainShipId)
        {
            m_dc.UpdateCaptainCurrShip(m_readOnlyInfo.GetInstanceId(), npcCaptainShipId);
            m_currShip = GetShipInfoByNpcCaptainShipId(npcCaptainShipId);
        }

        public ShipInfo GetCurrShip()
        {
            return m_currShip;
        }

        /// <summary>
        /// Returns null when there is no current ship or its captain ship config is missing;
        /// otherwise follows the config chain in GetConfigDataSpaceShipInfoByNpcCaptainShipId.
        /// </summary>
        public ConfigDataSpaceShipInfo GetCurrShipConfigInfo()
        {
            if (m_currShip == null ||
                m_currShip.m_npcCaptainShipConf == null)
                return null;

            return GetConfigDataSpaceShipInfoByNpcCaptainShipId(m_currShip.m_npcCaptainShipId);
        }

        public ShipType GetCurrShipType()
        {
            var shipInfo = GetCurrShipConfigInfo();
            if (shipInfo == null)
                return ShipType.ShipType_Invalid;
            return shipInfo.Type;
        }

        /// <summary>
        /// Unknown ids are ignored. Otherwise the ship is sent through m_dc as not needing repair,
        /// then linked to the matching entry of the stored available list if that list holds one,
        /// and its init skill is granted.
        /// </summary>
        public void SetShipAvialable(int npcCaptainShipId)
        {
            var shipInfo = GetShipInfoByNpcCaptainShipId(npcCaptainShipId);
            if (shipInfo == null)
                return;
            m_dc.AddCaptainShip(m_readOnlyInfo.GetInstanceId(), new NpcCaptainShipInfo{
                m_npcCaptainShipId = npcCaptainShipId,
                m_needRepair = false,
            });
            foreach (var ship in m_readOnlyInfo.m_dynamicInfo.m_availableShipList)
            {
                if (npcCaptainShipId == ship.m_npcCaptainShipId)
                {
                    shipInfo.m_avilableShipInfo = ship;
                }
            }
            ActiveNpcCaptainShipDriveLisenceSkill(npcCaptainShipId);
        }

        /// <summary>
        /// Only sends the repair state through m_dc; m_needRepair on the entry reads whatever the
        /// linked NpcCaptainShipInfo holds. Unknown ids make no call.
        /// </summary>
        public void SetShipRepairState(int npcCaptainShipId, bool needRepair)
        {
            var shipInfo = GetShipInfoByNpcCaptainShipId(npcCaptainShipId);
            if (shipInfo != null)
            {
                m_dc.UpdateCaptainShip(m_readOnlyInfo.GetInstanceId(), new NpcCaptainShipInfo
                {
                    m_npcCaptainShipId = npcCaptainShipId,
                    m_needRepair = needRepair
                });
            }
        }

        public void SetCurrShipRepairState(bool needRepair)
        {
            if (m_currShip != null)
            {
                SetShipRepairState(m_currShip.m_npcCaptainShipId, needRepair);
            }
        }

        /// <summary>
        /// Linear scan returning the first entry with this id, or null.
        /// </summary>
        public ShipInfo GetShipInfoByNpcCaptainShipId(int npcCaptainShipId)
        {
            foreach (var shipInfo in m_shipInfoList)
            {
                if (shipInfo.m_npcCaptainShipId == npcCaptainShipId)
                {
                    return shipInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// These getters need both a current ship and a ship object attached through AttachShip,
        /// and return zero otherwise.
        /// </summary>
        public float GetShipDamageCapabilityValueForCalc()
        {
            if (m_currShip == null ||
                m_currShip.m_ship == null)
                return 0.0f;

            return m_currShip.m_ship.GetLBStaticBasicCtx().GetShipTotalDPSValue();
        }

        public float GetShipDamageCapabilityValue()
        {
            if (m_currShip == null ||
                m_currShip.m_ship == null)
                return 0.0f;

            return m_currShip.m_ship.GetLBStaticBasicCtx().GetShipDamageCapabilityValue();
        }

        public int GetShipSurvivalCapabilityValue()
        {
            if (m_currShip == null ||
                m_currShip.m_ship == null)
                return 0;

            return m_currShip.m_ship.GetLBStaticBasicCtx().GetShipSurvivalCapabilityValue();
        }

        public float GetShipCollectionAbilityValue()
        {
            if (m_currShip == null ||
                m_currShip.m_ship == null)
                return 0.0f;

            return m_currShip.m_ship.GetLBStaticBasicCtx().GetShipCollectionAbilityValue();
        }

        /// <summary>
        /// Uses the current ship's config rather than the ship object, so it works before
        /// AttachShip, but the speed term is then 0. Example: BasicMiningCount 10, miningMult 1.5,
        /// mineral speed multiplier 0.2 gives 10 * 1.5 * 1.2 = 18.
        /// </summary>
        public float GetShipOneRoundMiningCount(float miningMult)
        {
            if (m_currShip == null ||
                m_currShip.m_npcCaptainShipConf == null)
                return 0.0f;

            int monsterId = m_currShip.m_npcCaptainShipConf.NpcMonsterConfId;
            ConfigDataNpcMonsterInfo monsterInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterInfo(monsterId);
            if (monsterInfo == null)
                return 0.0f;

            return monsterInfo.BasicMiningCount * miningMult * (1 + GetDelegateSignalSpeedMulti(SignalType.SignalType_DelegateMineral));
        }

        public float GetShipItemStoreSpaceMax()
        {
            if (m_currShip == null ||
                m_currShip.m_ship == null)
                return 0.0f;

            return m_currShip.m_ship.GetLBShipItemStore().GetSpaceMax();
        }

        /// <summary>
        /// Maps the delegate signal type to its speed property on the attached ship; transport maps
        /// to the trade property, and any other type returns 0.
        /// </summary>
        public float GetDelegateSignalSpeedMulti(SignalType signalType)
        {
            if (m_currShip == null ||
                m_currShip.m_ship == null)
                return 0.0f;

            PropertiesId propertiesId;
            switch (signalType)
            {
                case SignalType.SignalType_DelegateFight:
                    propertiesId = PropertiesId.PropertiesId_DelegateFightSpeedMulti_ES;
                    break;
                case SignalType.SignalType_DelegateMineral:
                    propertiesId = PropertiesId.PropertiesId_DelegateMineralSpeedMulti_ES;
                    break;
                case SignalType.SignalType_DelegateTransport:
                    propertiesId = PropertiesId.PropertiesId_DelegateTradeSpeedMulti_ES;
                    break;
                default:
                    return 0.0f;
            }

            return m_currShip.m_ship.GetLBPropertiesCalc().CalcPropertiesById(propertiesId);
        }

        /// <summary>
        /// Same mapping as GetDelegateSignalSpeedMulti, but to the reward properties.
        /// </summary>
        public float GetDelegateSignalRewardMulti(SignalType signalType)
        {
            if (m_currShip == null ||
                m_currShip.m_ship == null)
                return 0.0f;

            PropertiesId propertiesId;
            switch (signalType)
            {
                case SignalType.SignalType_DelegateFight:
                    propertiesId = PropertiesId.PropertiesId_DelegateFightRewardMulti_ES;
                    break;
                case SignalType.SignalType_DelegateMineral:
                    propertiesId = PropertiesId.PropertiesId_DelegateMineralRewardMulti_ES;
                    break;
                case SignalType.SignalType_DelegateTransport:
                    propertiesId = PropertiesId.PropertiesId_DelegateTradeRewardMulti_ES;
                    break;
                default:
                    return 0.0f;
            }

            return m_currShip.m_ship.GetLBPropertiesCalc().CalcPropertiesById(propertiesId);
        }

        /// <summary>
        /// Reads from the attached ship's properties calculator, not from the captain's own
        /// properties provider below.
        /// </summary>
        public float CalcPropertiesById(PropertiesId propertiesId)
        {
            if (m_currShip == null ||
                m_currShip.m_ship == null)
                return 0.0f;

            return m_currShip.m_ship.GetLBPropertiesCalc().CalcPropertiesById(propertiesId);
        }

        /// <summary>
        /// Follows the config chain captain ship, monster, NPC ship, ship template at monster level
        /// 0, space ship; any missing link returns null.
        /// </summary>
        public static ConfigDataSpaceShipInfo GetConfigDataSpaceShipInfoByNpcCaptainShipId(int npcCaptainShipId)
        {
            var npcCaptainShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipInfo(npcCaptainShipId);
            if (npcCaptainShipInfo == null)
                return null;

            var monsterInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterInfo(npcCaptainShipInfo.NpcMonsterConfId);
            if (monsterInfo == null)
                return null;

            var npcShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShipInfo(monsterInfo.NpcShipID);
            // An NPC ship with no template entries returns null before the template lookup.
            if (npcShipInfo == null || (npcShipInfo.ShipTemplateInfo.Count == 0))
                return null;

            int shipTemplateId = NpcShipDataContainerBase.GetNpcShipTemplateIdByMonsterLevel(npcShipInfo, 0);
            ConfigDataNpcShipTemplateInfo templateInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShipTemplateInfo(shipTemplateId);
            if (templateInfo == null)
                return null;

            return ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(templateInfo.ShipConfId);
        }

        public static float CalcShipItemStoreSpaceMaxByConf(int npcCaptainShipId)
        {
            var spceShipConf = GetConfigDataSpaceShipInfoByNpcCaptainShipId(npcCaptainShipId);
            if (spceShipConf == null)
                return 0.0f;
            return spceShipConf.StoreSize;
        }

        /// <summary>
        /// Adds the fixed per-level growth and a random share for each of levelUpCount levels to
        /// the given properties, without touching any instance. Example: BasicAttack4LevelUp 3, two
        /// levels, random picks giving attack 1: attack rises by 3 * 2 + 1 = 7.
        /// </summary>
        public static BasicPropertiesInfo CalcCaptainBasicPropertiesWhenLevelUp(NpcCaptainInfo captainInfo, BasicPropertiesInfo currentProperties, int levelUpCount)
        {
            // Takes the first growth config matching profession and sub rank in the loader's
            // enumeration order; no match throws ArgumentException.
            ConfigDataNpcCaptainGrowthInfo captainGrowthConf = null;
            foreach (var kvpair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcCaptainGrowthInfo())
            {
                if (kvpair.Value.Profession == captainInfo.m_staticInfo.m_profession
                    && kvpair.Value.SubRank == captainInfo.m_staticInfo.m_subRank)
                {
                    captainGrowthConf = kvpair.Value;
                    break;
                }
            }
            if (captainGrowthConf == null)
            {
                throw new ArgumentException("LBStaticHiredCaptain::RefreshBasicProperties can't find captain growth config,");
            }

            int randomAttack = 0;
            int randomDefence = 0;
            int randomElectron = 0;
            int randomDrive = 0;
            for (int i = 0; i < levelUpCount; i++)
            { 
                GetLevelUpRandomPropertyGrowth(captainGrowthConf, out int attack, out int defence, out int electron, out int drive);
                randomAttack += attack;
                randomDefence += defence;
                randomElectron += electron;
                randomDrive += drive;
            }

            return new BasicPropertiesInfo
            {
                m_propertyBasicAttack = currentProperties.m_propertyBasicAttack + captainGrowthConf.BasicAttack4LevelUp * levelUpCount + randomAttack,
                m_propertyBasicDefence = currentProperties.m_propertyBasicDefence + captainGrowthConf.BasicDefence4LevelUp * levelUpCount + randomDefence,
                m_propertyBasicElectron = currentProperties.m_propertyBasicElectron + captainGrowthConf.BasicElectron4LevelUp * levelUpCount + randomElectron,
                m_propertyBasicDrive = currentProperties.m_propertyBasicDrive + captainGrowthConf.BasicDrive4LevelUp * levelUpCount + randomDrive
            };
        }

        public static BasicPropertiesInfo CalcCaptainBasicProperties(NpcCaptainInfo captainInfo)
        {
            return CalcCaptainBasicProperties(
                captainInfo.m_staticInfo.m_profession,
                captainInfo.m_staticInfo.m_subRank,
                captainInfo.m_staticInfo.m_grandFaction,
                captainInfo.m_dynamicInfo.m_level);
        }

        /// <summary>
        /// Deterministic base values: the initial value plus (level - 1) steps. Example:
        /// InitPropertyBasicAttack 10, BasicAttack4LevelUp 3, level 5 gives 10 + 4 * 3 = 22; level
        /// 1 gives the initial values.
        /// </summary>
        public static BasicPropertiesInfo CalcCaptainBasicProperties(ProfessionType profession, SubRankType subRank, GrandFaction faction, int currLevel)
        {
            var propertiesInfo = new BasicPropertiesInfo();
            ConfigDataNpcCaptainGrowthInfo captainGrowthConf = null;
            foreach (var kvpair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcCaptainGrowthInfo())
            {
                if (kvpair.Value.Profession == profession
                    && kvpair.Value.SubRank == subRank)
                {
                    captainGrowthConf = kvpair.Value;
                    break;
                }
            }
            // A missing growth config throws, and the constructor calls this, so a captain whose
            // profession and sub rank have no config cannot be built.
            if (captainGrowthConf == null)
            {
                throw new ArgumentException("LBStaticHiredCaptain::RefreshBasicProperties can't find captain growth config,");
            }

            propertiesInfo.m_propertyBasicAttack = captainGrowthConf.InitPropertyBasicAttack + (currLevel - 1) * captainGrowthConf.BasicAttack4LevelUp;
            propertiesInfo.m_propertyBasicDefence = captainGrowthConf.InitPropertyBasicDefence + (currLevel - 1) * captainGrowthConf.BasicDefence4LevelUp;
            propertiesInfo.m_propertyBasicElectron = captainGrowthConf.InitPropertyBasicElectron + (currLevel - 1) * captainGrowthConf.BasicElectron4LevelUp;
            propertiesInfo.m_propertyBasicDrive = captainGrowthConf.InitPropertyBasicDrive + (currLevel - 1) * captainGrowthConf.BasicDrive4LevelUp;

            return propertiesInfo;
        }

        /// <summary>
        /// One shared generator for all captains, seeded once when the class is first used.
        /// </summary>
        private static readonly System.Random s_growthRandom = new System.Random();

        /// <summary>
        /// Hands out RandomProperty4LevelUp points, each going to one of the four stats with chance
        /// proportional to its weight.
        /// </summary>
        static void GetLevelUpRandomPropertyGrowth(ConfigDataNpcCaptainGrowthInfo captainGrowthConf, out int randomAttack, out int randomDefence, out int randomElectron, out int randomDrive)
        {
            randomAttack = 0;
            randomDefence = 0;
            randomElectron = 0;
            randomDrive = 0;

            // Cumulative weights turn one roll into a stat pick. Example: weights 2, 3, 0, 5 give
            // bounds 2, 5, 5, 10; rolls 1 to 2 give attack, 3 to 5 defence, 6 to 10 drive, and
            // electron never wins because its range is empty.
            int growth1 = captainGrowthConf.WeightAttack;
            int growth2 = growth1 + captainGrowthConf.WeightDefence;
            int growth3 = growth2 + captainGrowthConf.WeightElectron;
            int growth4 = growth3 + captainGrowthConf.WeightDrive;

            // With all weights 0 no roll is made and every output stays 0.
            if (growth4 != 0)
            {
                for (int i = captainGrowthConf.RandomProperty4LevelUp; i > 0; --i)
                {
                    // Next(1, growth4 + 1) returns 1 to growth4 inclusive, matching the cumulative
                    // bounds.
                    int rand = s_growthRandom.Next(1, growth4 + 1);
                    if (rand <= growth1)       //在1至growth1时
                    {
                        ++randomAttack;
                        continue;
                    }
                    if (rand <= growth2)       //在growth1至growth2时
                    {
                        ++randomDefence;
                        continue;
                    }
                    if (rand <= growth3)       //在growth2至growth3时
                    {
                        ++randomElectron;
                        continue;
                    }
                    ++randomDrive;
                }
            }
        }

        /// <summary>
        /// Reads the license from the stored current ship's init passive skill; a null record,
        /// unknown ship or skill without license gives 0.
        /// </summary>
        public static int GetCaptainDrivingLicenseId(NpcCaptainInfo captainInfo)
        {
            if (captainInfo == null)
                return 0;
            var shipIdLevel =
                GetCaptainShipDrivinglicenseIdLevel(captainInfo.m_dynamicInfo.m_currShipId);
            if (shipIdLevel != null)
                return shipIdLevel.ID;
            return 0;
        }

        /// <summary>
        /// 跟船舰关联的驾驶编号和驾驶等级
        /// </summary>
        public static IdLevelInfo GetCaptainShipDrivinglicenseIdLevel(int npcCaptainShipId)
        {
            // Builds a throwaway LBPassiveSkill from the ship config only to read its driving
            // license and level; it is never added to any captain.
            var npcShipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipInfo(npcCaptainShipId);
            if (npcShipConf == null)
                return null;
            var initSkill = new LBPassiveSkill(
                npcShipConf.NpcShipInitPassiveSkillId,
                npcShipConf.NpcShipInitPassiveSkillLevel);
            if (initSkill == null)
                return null;
            var drivinglicense = initSkill.GetDrivingLicenseInfo();
            if (drivinglicense == null)
                return null;
            return new IdLevelInfo
            {
                ID = drivinglicense.ID,
                Level = initSkill.GetLevel(),
            };
        }

        /// <summary>
        /// 获取船长驾驶类特长的最高驾驶等级
        /// </summary>
        public static int GetCaptainDrivingLicenseLevel(NpcCaptainInfo captainInfo)
        {
            // Starts from the current ship's license and takes the highest level among addition
            // ship-type feats whose ship carries the same license id. Example: current ship
            // license 7 at level 2, a feat ship with license 7 at level 4 and one with license 8
            // at level 5 give 4. Init feats are not scanned.
            if (captainInfo == null)
                return 0;
            int currShipId = captainInfo.m_dynamicInfo.m_currShipId;
            int highestLevel = 0;
            // With no license on the current ship the result is 0, whatever the feats offer.
            var shipDriveingLicense =
                GetCaptainShipDrivinglicenseIdLevel(currShipId);
            if (shipDriveingLicense == null)
                return 0;
            highestLevel = shipDriveingLicense.Level;
            foreach (var featsInfo in captainInfo.GetAdditionFeats())
            {
                var featsConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featsInfo.ID);
                if (featsConf == null)
                    continue;
                if (featsConf.FeatsType != NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
                    continue;
                int npcShipId = LBNpcCaptainFeats.GetNpcCaptainFeatsShipId(featsConf, featsInfo.Level);
                var driveingLicense = GetCaptainShipDrivinglicenseIdLevel(npcShipId);
                if (driveingLicense == null)
                    continue;
                if (driveingLicense.ID != shipDriveingLicense.ID)
                    continue;
                if (driveingLicense.Level > highestLevel)
                {
                    highestLevel = driveingLicense.Level;
                }
            }
            return highestLevel;
        }

        public static string GetCaptainNameByNameId(int firstNameId, int lastNameId, GrandFaction faction)
        {
            return CommonLogicUtil.GetNpcNameByNameId(firstNameId, lastNameId, faction);
        }
        #region ILBShipCaptain
        /// <summary>
        /// Returns the level of the first skill in m_passiveSkillList carrying this license, not
        /// the highest; list order follows the order skills were activated. Id 0 and no match both
        /// return null.
        /// </summary>
        int? ILBShipCaptain.GetDrivingLicenseLevelById(int drivingLicenseId)
        {
            if (drivingLicenseId == 0)
                return null;
            foreach (var skill in m_passiveSkillList)
            {
                var drivingLincense = skill.GetDrivingLicenseInfo();
                if (drivingLincense != null
                 && drivingLincense.ID == drivingLicenseId)
                {
                    return skill.GetLevel();
                }
            }
            return null;
        }
        #endregion

        #region LBNpcCaptain
        public NpcCaptainInfo GetNpcCaptainInfo()
        {
            return m_readOnlyInfo;
        }

        public ulong GetInstanceId()
        {
            return m_readOnlyInfo.GetInstanceId();
        }

        public int GetResId()
        {
            return m_readOnlyInfo.m_staticInfo.m_resId;
        }

        public int GetLastNameId()
        {
            return m_readOnlyInfo.m_staticInfo.m_lastNameId;
        }

        public string GetName()
        {
            return m_name;
        }

        public int GetFirstNameId()
        {
            return m_readOnlyInfo.m_staticInfo.m_firstNameId;
        }

        public ProfessionType GetProfession()
        {
            return m_readOnlyInfo.m_staticInfo.m_profession;
        }

        public SubRankType GetSubRank()
        {
            return m_readOnlyInfo.m_staticInfo.m_subRank;
        }

        public GrandFaction GetGrandFaction()
        {
            return m_readOnlyInfo.m_staticInfo.m_grandFaction;
        }

        public GenderType GetGender()
        {
            return m_readOnlyInfo.m_staticInfo.m_gender;
        }

        public int GetAge()
        {
            return m_readOnlyInfo.m_staticInfo.m_age;
        }

        public DateTime GetBirthDay()
        {
            return m_readOnlyInfo.m_staticInfo.m_birthDay;
        }

        public ConstellationType GetConstellation()
        {
            return m_readOnlyInfo.m_staticInfo.m_constellation;
        }

        public NpcPersonalityType GetPersonalityType()
        {
            return m_readOnlyInfo.m_staticInfo.m_personality;
        }

        public int GetCaptainShipGrowthLineId()
        {
            return m_readOnlyInfo.m_staticInfo.m_shipGrowthLineId;
        }

        public int GetLevel()
        {
            return m_readOnlyInfo.GetLevel();
        }

        public long GetExp()
        {
            return m_readOnlyInfo.m_dynamicInfo.m_exp;
        }

        /// <summary>
        /// Total exp is the cumulative LevelTotalExp of the current level plus exp gained within
        /// it.
        /// </summary>
        public long GetTotalExp()
        {
            var levelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(GetLevel());
            return levelConf.LevelTotalExp + GetExp();
        }

        public int GetCurrShipId()
        {
            return m_readOnlyInfo.m_dynamicInfo.m_currShipId;
        }

        public NpcCaptainState GetCaptainState()
        {
            return m_readOnlyInfo.m_dynamicInfo.m_state;
        }

        /// <summary>
        /// The state is a flag set: this sets or clears one bit and keeps the others, sending exp
        /// and level unchanged. Example: clearing InStationWorkingOnTech from InDelegateMission
        /// plus InStationWorkingOnTech leaves InDelegateMission.
        /// </summary>
        public void SetInDelegateMission(bool value)
        {
            var wholeStateValue = GetCaptainState();

            if(value)
            {
                wholeStateValue |= NpcCaptainState.InDelegateMission;
            }
            else
            {
                wholeStateValue &= ~NpcCaptainState.InDelegateMission;
            }

            m_dc.UpdateCaptain(GetInstanceId(), GetExp(), GetLevel(), wholeStateValue);
        }

        public void SetInStationWorkingOnTech(bool value)
        {
            var wholeStateValue = GetCaptainState();

            if (value)
            {
                wholeStateValue |= NpcCaptainState.InStationWorkingOnTech;
            }
            else
            {
                wholeStateValue &= ~NpcCaptainState.InStationWorkingOnTech;
            }

            m_dc.UpdateCaptain(GetInstanceId(), GetExp(), GetLevel(), wholeStateValue);
        }

        public void SetInStationWorkingOnProduction(bool value)
        {
            var wholeStateValue = GetCaptainState();

            if (value)
            {
                wholeStateValue |= NpcCaptainState.InStationWorkingOnProduction;
            }
            else
            {
                wholeStateValue &= ~NpcCaptainState.InStationWorkingOnProduction;
            }

            m_dc.UpdateCaptain(GetInstanceId(), GetExp(), GetLevel(), wholeStateValue);
        }

        public bool IsInDelegateMission()
        {
            return m_readOnlyInfo.IsInDelegateMission();
        }

        public bool IsInStationWorking()
        {
            return m_readOnlyInfo.IsInStationWorking();
        }

        public bool IsInStationWorkingOnTech()
        {
            return m_readOnlyInfo.IsInStationWorkingOnTech();
        }

        public bool IsInStationWorkingOnProduction()
        {
            return m_readOnlyInfo.IsInStationWorkingOnProduction();
        }

        /// <summary>
        /// Score is the sub rank's BasicScore plus LevelScore for each level above 1, plus
        /// FeatsScore of every feat's level config, plus the current ship's NpcShipScore. Example:
        /// BasicScore 100, LevelScore 10, level 4, feats worth 15, ship worth 20 gives 100 + 30 +
        /// 15 + 20 = 165. A missing sub rank config gives 0.
        /// </summary>
        public int CalcHiredCaptainScore()
        {
            int basicScore = 0;
            int levelScore = 0;
            int featsScore = 0;
            int shipScore = 0;
            var subRankConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataHiredCaptainSubRankInfo((int)GetSubRank());
            if (subRankConf == null)
            {
                return 0;
            }
            basicScore = subRankConf.BasicScore;
            levelScore = subRankConf.LevelScore * (GetLevel() - 1);
            foreach (var feats in GetInitFeats())
            {
                if (feats == null)
                    continue;
                featsScore += feats.GetLevelConf().FeatsScore;
            }
            foreach (var feats in GetAdditionFeats())
            {
                if (feats == null)
                    continue;
                featsScore += feats.GetLevelConf().FeatsScore;
            }
            shipScore = GetCurrShip().m_npcCaptainShipConf.NpcShipScore;
            return basicScore + levelScore + featsScore + shipScore;
        }
        #endregion

        #region IPropertiesProvider
        /// <summary>
        /// Group 0 holds the four base character properties served from m_basicProperties, so it is
        /// always reported present.
        /// </summary>
        bool IPropertiesProvider.HasPropertiesGroup(int cacheGroup)
        {
            if (cacheGroup == 0)
                return true;
            return m_bufContainer.HasPropertiesGroup(cacheGroup);
        }

        /// <summary>
        /// The four base stats are always present; any other property depends on the attached
        /// buffs.
        /// </summary>
        bool IPropertiesProvider.HasProperty(int propertiesId)
        {
            if (propertiesId == (int)PropertiesId.PropertiesId_CharactorAttack_Base)
                return true;
            if (propertiesId == (int)PropertiesId.PropertiesId_CharactorDefence_Base)
                return true;
            if (propertiesId == (int)PropertiesId.PropertiesId_CharactorElectron_Base)
                return true;
            if (propertiesId == (int)PropertiesId.PropertiesId_CharactorDrive_Base)
                return true;

            return m_bufContainer.HasProperty(propertiesId);
        }

        /// <summary>
        /// Bit 0x01 marks group 0 in the mask alongside the buff container's groups.
        /// </summary>
        uint IPropertiesProvider.GetPropertiesGroupMask()
        {
            return m_bufContainer.GetPropertiesGroupMask() | 0x01u;
        }

        /// <summary>
        /// For the four base stats the result starts at the basic value and returns true even
        /// without buffs; other ids return only the buff sum. Example: basic attack 22 plus a buff
        /// adding 5 gives 27 and true.
        /// </summary>
        bool IPropertiesProvider.GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            float additionalResult = 0.0f;
            bool hasAdditional = false;
            result = 0.0f;

            switch ((PropertiesId)propertiesId)
            {
                case PropertiesId.PropertiesId_CharactorAttack_Base:
                    result = m_basicProperties.m_propertyBasicAttack;
                    hasAdditional = true;
                    break;
                case PropertiesId.PropertiesId_CharactorDefence_Base:
                    result = m_basicProperties.m_propertyBasicDefence;
                    hasAdditional = true;
                    break;
                case PropertiesId.PropertiesId_CharactorElectron_Base:
                    result = m_basicProperties.m_propertyBasicElectron;
                    hasAdditional = true;
                    break;
                case PropertiesId.PropertiesId_CharactorDrive_Base:
                    result = m_basicProperties.m_propertyBasicDrive;
                    hasAdditional = true;
                    break;
            }

            if (m_bufContainer.GetPropertiesByIdAdd(propertiesId, out additionalResult, ctx))
            {
                result += additionalResult;
                hasAdditional = true;
            }
            return hasAdditional;
        }

        /// <summary>
        /// Min, max and multiplier queries go straight to the buffs, so the base stats take no part
        /// in them.
        /// </summary>
        bool IPropertiesProvider.GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            return m_bufContainer.GetPropertiesByIdMin(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            return m_bufContainer.GetPropertiesByIdMax(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            return m_bufContainer.GetPropertiesByIdOneAddMulti(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            return m_bufContainer.GetPropertiesByIdOneSubMulti(propertiesId, out result, ctx);
        }
        #endregion

        /// <summary>
        /// This class only reads the record; every change is sent as a call on m_dc.
        /// </summary>
        protected NpcCaptainInfo m_readOnlyInfo;
        protected IHiredCaptainManagementDataContainer m_dc;
        /// <summary>
        /// Replaced only in the constructor and by AddExp when levels are gained.
        /// </summary>
        protected BasicPropertiesInfo m_basicProperties;
        protected List<LBNpcCaptainFeats> m_initFeats;
        protected List<LBNpcCaptainFeats> m_additionFeats;
        /// <summary>
        /// Ship-type feats from both init and addition lists; removal methods never take feats out
        /// of it.
        /// </summary>
        protected List<LBNpcCaptainFeats> m_shipFeats;
        protected List<ShipInfo> m_shipInfoList;
        /// <summary>
        /// Holds feat skills and ship init skills together; GetDrivingLicenseLevelById searches it
        /// in order.
        /// </summary>
        protected List<LBPassiveSkill> m_passiveSkillList;
        /// <summary>
        /// Null until InitCurrShip runs, and null whenever the chosen ship id has no ShipInfo
        /// entry.
        /// </summary>
        protected ShipInfo m_currShip;
        protected LBBuffContainer m_bufContainer;
        private ILBBuffFactory m_bufFactory;
        protected ConfigDataNpcCaptainShipGrowthLineInfo m_captainShipGrowthLineConf;
        protected string m_name;
    }
}
