/*
 * Keeps a character's learned passive skills in step with three things: the skill data container,
 * the buff container, and the character's evaluate score. Initialize loads skills from the data
 * container and attaches each one's buff. CheckLearnSkill and CheckForgetSkill only validate.
 * LearnSkillImpl, ForgetSkill and ClearAllPassiveSkill then change the in-memory list and rewrite
 * the data container. Forgetting a skill cascades: other skills whose dependencies are no longer
 * met lose one level at a time until every remaining skill is satisfied. Subclasses can react to
 * list changes through the two virtual hooks, because every addition and removal goes through the
 * Add/Remove helpers.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockCharacterSkillBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected ICharacterSkillDataContainer m_dc;
        protected LogicBlockCharacterBase m_lbCharacterBase;
        protected LogicBlockCharacterBasicPropertiesBase m_lbBasicProperties;
        /// <summary>
        /// Learned passive skills. Lookups return the first matching entry, and additions and
        /// removals go through AddNewSkillToPassiveSkillList and RemoveSkillFromPassiveSkillList so
        /// the overridable hooks fire.
        /// </summary>
        protected List<LBPassiveSkill> m_passiveSkillList;
        /// <summary>
        /// Holds the buffs attached for passive skills; each skill records its own attached buff so
        /// it can be detached again later.
        /// </summary>
        protected LBBuffContainer m_bufContainer;

        public LogicBlockCharacterSkillBase()
        {
            m_passiveSkillList = new List<LBPassiveSkill>();
        }

        /// <summary>
        /// Must run before the other methods, since it caches the data container, character and
        /// basic-properties blocks they all use. Every stored skill is rebuilt from the data
        /// container's id/level pairs.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_dc = lbPlayerCtx.GetCharacterSkillDC();
            m_lbCharacterBase = lbPlayerCtx.GetLBCharacter();
            m_lbBasicProperties = lbPlayerCtx.GetLBCharacterBasicProperties();
            m_lbPlayerCtx = lbPlayerCtx;

            m_bufContainer = new LBBuffContainer(null);

            List<IdLevelInfo> passiveSkillList = m_dc.GetPassiveSkillList();
            foreach (IdLevelInfo passiveSkillInfo in passiveSkillList)
            {
                LBPassiveSkill passiveSkill
                    = new LBPassiveSkill(passiveSkillInfo.ID, passiveSkillInfo.Level);
                // Entries whose skill or level configuration cannot be found are skipped, so they
                // get no buff and are not put in the list.
                if (passiveSkill.GetConfPassiveSkill() == null)
                {
                    continue;
                }

                if (passiveSkill.GetConfPassiveSkillLevelConfInfo() == null)
                {
                    continue;
                }

                // The buff is attached before the skill is added, so the add hook sees a skill
                // that already carries its buff.
                ActiveBuf4Skill(passiveSkill);
                AddNewSkillToPassiveSkillList(passiveSkill);
            }

            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        /// <summary>
        /// Clears the skill's buff reference before detaching it. A skill with no active buff is
        /// left alone, so calling this twice is harmless.
        /// </summary>
        protected void RemoveActiveBuf4Skill(LBPassiveSkill lbPassiveSkill)
        {
            LBBufBase bufBase = lbPassiveSkill.GetActiveBuf();
            if (bufBase != null)
            {
                lbPassiveSkill.SetActiveBuf(null);
                m_bufContainer.DetachBuf(bufBase, false, false);
            }
        }

        /// <summary>
        /// Creates a buff from the skill's buff config, records it on the skill and attaches it.
        /// Skills without a buff config get none. An existing buff is not detached here, so callers
        /// remove it first.
        /// </summary>
        protected void ActiveBuf4Skill(LBPassiveSkill lbPassiveSkill)
        {
            ConfigDataBufInfo bufConfigInfo = lbPassiveSkill.GetBufConfigInfo();
            if (bufConfigInfo != null)
            {
                LBBufBase bufBase = m_lbPlayerCtx.GetBufFactory().CreateBuf(
                    bufConfigInfo.ID, 0);
                lbPassiveSkill.SetActiveBuf(bufBase);

                m_bufContainer.AttachBuf(
                    bufBase, null, 0, 0, null, 0f, EquipType.EquipType_Max);
            }
        }

        public int GetFreeSkillPoint()
        {
            return m_dc.GetFreeSkillPoint();
        }

        public List<LBPassiveSkill> GetPassiveSkillList()
        {
            return m_passiveSkillList;
        }

        public int GetPassiveSkillCountWithoutDrivingLicense()
        {
            int num = 0;
            foreach (LBPassiveSkill item in m_passiveSkillList)
            {
                if (item.IsDrivingLicenseSkill())
                {
                    num++;
                }
            }

            return num;
        }

        /// <summary>
        /// Returns the first skill with this id at the given level or higher. For example, holding
        /// id 5 at level 3 matches a query for level 2 but not for level 4. Dependency checks rely
        /// on this "at least" rule.
        /// </summary>
        public LBPassiveSkill GetPassiveSkill(int skillId, int level)
        {
            foreach (LBPassiveSkill passiveSkill in m_passiveSkillList)
            {
                if (passiveSkill.GetConfId() == skillId && passiveSkill.GetLevel() >= level)
                {
                    return passiveSkill;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on id alone at any level, and returns null when the skill is not learned.
        /// </summary>
        public LBPassiveSkill GetPassiveSkill(int skillId)
        {
            foreach (LBPassiveSkill passiveSkill in m_passiveSkillList)
            {
                if (passiveSkill.GetConfId() == skillId)
                {
                    return passiveSkill;
                }
            }

            return null;
        }

        /// <summary>
        /// Validates without changing any state, and reports the bind money cost for the caller to
        /// charge. Checks run in a fixed order and the first failure sets errCode.
        /// </summary>
        public bool CheckLearnSkill(
            int skillId,
            int level,
            out int bindMoneyCost,
            out int errCode)
        {
            errCode = 0;
            bindMoneyCost = 0;
            ConfigDataPassiveSkillInfo skillCofigInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(skillId);
            if (skillCofigInfo == null)
            {
                errCode = -165;
                return false;
            }

            // Valid levels run from 1 to the number of configured levels. With three levels
            // configured, a request for 0 or 4 gives -166.
            if (skillCofigInfo.LevelInfoIdList.Count < level || level <= 0)
            {
                errCode = -166;
                return false;
            }

            LBPassiveSkill skill
                = new LBPassiveSkill(skillId, level);

            ConfigDataPassiveSkillLevelInfo skillLevelCofigInfo
                = skill.GetConfPassiveSkillLevelConfInfo();
            if (skillLevelCofigInfo == null)
            {
                errCode = -166;
                return false;
            }

            if (skillLevelCofigInfo.PlayerLevelRequire > m_lbCharacterBase.GetLevel())
            {
                errCode = -167;
                return false;
            }

            bindMoneyCost = skillLevelCofigInfo.BindMoneyCost;
            // Driving-license skills skip the money check. Requiring cost > 0 first means the uint
            // cast keeps the value unchanged.
            if (!skill.IsDrivingLicenseSkill()
                && bindMoneyCost > 0
                && (uint)bindMoneyCost > m_lbCharacterBase.GetBindMoney())
            {
                errCode = -194;
                return false;
            }

            // Owning the skill at the requested level or higher gives -164. Asking for a higher
            // level of an owned skill passes this check.
            foreach (LBPassiveSkill passiveSkill in m_passiveSkillList)
            {
                if (passiveSkill.GetConfId() == skillId && passiveSkill.GetLevel() >= level)
                {
                    errCode = -164;
                    return false;
                }
            }

            // Each prerequisite skill must be held at least at its required level, or -169 is
            // returned.
            foreach (ConfIdLevelInfo idLevelInfo in skillLevelCofigInfo.DependPassiveSkillList)
            {
                LBPassiveSkill dependPassiveSkill
                    = GetPassiveSkill(idLevelInfo.Id, idLevelInfo.Level);

                if (dependPassiveSkill == null)
                {
                    errCode = -169;
                    return false;
                }
            }

            foreach (ConfIdLevelInfo techIdLevelInfo in skillLevelCofigInfo.DependTechList)
            {
                LBTech tech = m_lbPlayerCtx.GetLBTech().GetTechById(techIdLevelInfo.Id);
                if (tech == null || tech.GetLevel() < techIdLevelInfo.Level)
                {
                    errCode = -196;
                    return false;
                }
            }

            // A single basic-property category is compared against one threshold; falling below it
            // gives -170.
            float basicProperties = m_lbBasicProperties.GetBasicPropertiesByCategory(
                skillLevelCofigInfo.DependPropertiesBasicId);

            if (basicProperties < skillLevelCofigInfo.DependPropertiesBasicValue)
            {
                errCode = -170;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes to the data container first, then updates the in-memory list. An owned skill is
        /// upgraded in place, keeping the same object in the list; otherwise a new entry is added.
        /// No validation happens here, so callers are expected to run CheckLearnSkill first.
        /// </summary>
        protected LBPassiveSkill LearnSkillImpl(int skillId, int level)
        {
            LBPassiveSkill learnedSkill = null;
            m_dc.UpdatePassiveSkill(skillId, level);
            LBPassiveSkill hasLearndSkill = GetPassiveSkill(skillId);
            if (hasLearndSkill != null)
            {
                // remove old skill buf
                RemoveActiveBuf4Skill(hasLearndSkill);

                // The old buff was detached above while the skill still referenced it.
                // ActiveBuf4Skill below attaches the buff from the new level's config.
                hasLearndSkill.Reinitialize(skillId, level);

                learnedSkill = hasLearndSkill;
            }
            else
            {
                LBPassiveSkill newPassiveSkill = new LBPassiveSkill(skillId, level);
                AddNewSkillToPassiveSkillList(newPassiveSkill);

                learnedSkill = newPassiveSkill;
            }

            // apply new skill buf
            ActiveBuf4Skill(learnedSkill);

            // The score is recalculated after the list and buffs reflect the new level.
            m_lbCharacterBase.OnCharacterEvaluateScoreUpdate();

            return learnedSkill;
        }

        public LBPassiveSkill LearnSkillForDrivingLicense(int skillId, int level)
        {
            return LearnSkillImpl(skillId, level);
        }

        /// <summary>
        /// A skill that is not learned and a driving-license skill both fail with the same code,
        /// -171.
        /// </summary>
        public bool CheckForgetSkill(
            int skillId, out LBPassiveSkill passiveSkill, out int errCode)
        {
            passiveSkill = null;
            errCode = 0;
            passiveSkill = GetPassiveSkill(skillId);
            if (passiveSkill == null)
            {
                errCode = -171;
                return false;
            }

            if (passiveSkill.IsDrivingLicenseSkill())
            {
                errCode = -171;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs CheckForgetSkill, strips every buff, removes the skill, and cascades removal of
        /// dependents. It then rewrites the data container from the final list, reattaches buffs
        /// and updates the score.
        /// </summary>
        public bool ForgetSkill(int skillId, out int errCode)
        {
            errCode = 0;
            LBPassiveSkill passiveSkill = null;
            if (!CheckForgetSkill(skillId, out passiveSkill, out errCode))
            {
                return false;
            }

            // Every buff is detached, not only this skill's, because the cascade can lower other
            // skills' levels. Buffs are rebuilt afterwards from the final state.
            ClearAllSkillBuf();
            RemoveSkillFromPassiveSkillList(passiveSkill);

            // Each pass removes one level of one skill with an unmet dependency. For example, if B
            // at level 2 needs A, forgetting A drops B to level 1; if that level also needs A, the
            // next pass removes B.
            while (true)
            {
                if (!RemoveLostDependentPassiveSkill())
                {
                    break;
                }
            }

            // The data container is cleared and refilled from the list so it matches the cascade
            // result.
            m_dc.RemoveAllSkill();
            foreach (LBPassiveSkill item in m_passiveSkillList)
            {
                m_dc.UpdatePassiveSkill(item.GetConfId(), item.GetLevel());
            }

            foreach (LBPassiveSkill item in m_passiveSkillList)
            {
                ActiveBuf4Skill(item);
            }

            m_lbCharacterBase.OnCharacterEvaluateScoreUpdate();

            return true;
        }

        /// <summary>
        /// Removes every skill except driving-license ones. It then passes the bind money total,
        /// computed before removal, to ModifyBindMoney.
        /// </summary>
        public void ClearAllPassiveSkill()
        {
            // The total must be taken before the list is pruned, or the removed skills' costs
            // would be lost.
            int totalCost = GetTotalBindMoneyCost();

            ClearAllSkillBuf();

            m_passiveSkillList.RemoveAll(c => !c.IsDrivingLicenseSkill());

            m_dc.RemoveAllSkill();
            foreach (LBPassiveSkill item in m_passiveSkillList)
            {
                m_dc.UpdatePassiveSkill(item.GetConfId(), item.GetLevel());
            }

            m_lbCharacterBase.ModifyBindMoney(
                totalCost,
                OperatieLogMoneyChangeType.CharacterSkill,
                null);
        }

        /// <summary>
        /// Lowers or removes at most one skill per call, then returns at once. Changing the list
        /// inside the foreach would break the enumeration, so the caller keeps calling until false
        /// comes back.
        /// </summary>
        protected bool RemoveLostDependentPassiveSkill()
        {
            foreach (LBPassiveSkill onePassiveSkill in m_passiveSkillList)
            {
                if (IsSkillLostDepend(onePassiveSkill))
                {
                    RemoveSkillorLevel(onePassiveSkill);

                    return true;
                }
            }

            return false;
        }

        public LBBuffContainer GetBufContainer()
        {
            return m_bufContainer;
        }

        /// <summary>
        /// Sums the cost of every level up to each skill's current one. A skill at level 3 adds the
        /// costs from LevelInfoIdList[0], [1] and [2]. Missing level entries add nothing.
        /// </summary>
        public int GetTotalBindMoneyCost()
        {
            int result = 0;

            foreach (LBPassiveSkill passiveSkill in m_passiveSkillList)
            {
                for (int i = 0; i < passiveSkill.GetLevel(); i++)
                {
                    int levelId = passiveSkill.GetConfPassiveSkill().LevelInfoIdList[i];
                    ConfigDataPassiveSkillLevelInfo info
                        = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(levelId);

                    if (info != null)
                    {
                        result += info.BindMoneyCost;
                    }
                }
            }

            return result;
        }

        protected void ClearAllSkillBuf()
        {
            foreach (LBPassiveSkill passiveSkill in m_passiveSkillList)
            {
                RemoveActiveBuf4Skill(passiveSkill);
            }
        }

        /// <summary>
        /// True when any prerequisite is missing or is held below its required level, judged by the
        /// skill's current level config.
        /// </summary>
        protected bool IsSkillLostDepend(LBPassiveSkill skill)
        {
            ConfigDataPassiveSkillLevelInfo skillLevelConfInfo
                = skill.GetConfPassiveSkillLevelConfInfo();
            foreach (ConfIdLevelInfo idLevelInfo in skillLevelConfInfo.DependPassiveSkillList)
            {
                LBPassiveSkill dependSkill = GetPassiveSkill(idLevelInfo.Id);

                if (dependSkill == null)
                {
                    return true;
                }

                if (dependSkill.GetLevel() < idLevelInfo.Level)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A skill above level 1 drops exactly one level; a level-1 skill is removed from the list.
        /// </summary>
        protected void RemoveSkillorLevel(LBPassiveSkill skill)
        {
            int level = skill.GetLevel();
            if (level > 1)
            {
                skill.Reinitialize(skill.GetConfId(), level - 1);
            }
            else
            {
                RemoveSkillFromPassiveSkillList(skill);
            }
        }

        protected void AddNewSkillToPassiveSkillList(LBPassiveSkill newSkill)
        {
            m_passiveSkillList.Add(newSkill);
            OnAddNewSkillToPassiveSkillList(newSkill);
        }

        protected virtual void OnAddNewSkillToPassiveSkillList(LBPassiveSkill newSkill)
        {
        }

        protected void RemoveSkillFromPassiveSkillList(LBPassiveSkill skill)
        {
            m_passiveSkillList.Remove(skill);
            OnRemoveSkillFromPassiveSkillList(skill);
        }

        protected virtual void OnRemoveSkillFromPassiveSkillList(LBPassiveSkill skill)
        {
        }

        /// <summary>
        /// Adds up the CharacterScore of each learned skill's current level config.
        /// </summary>
        public int GetCharacterEvaluateScore()
        {
            int ret = 0;
            foreach (LBPassiveSkill skill in m_passiveSkillList)
            {
                ret += skill.GetConfPassiveSkillLevelConfInfo().CharacterScore;
            }

            return ret;
        }
    }
}
