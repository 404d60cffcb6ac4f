/*
 * Wraps one NPC captain feat configuration entry at a given level. The constructor caps the level
 * at the number of configured levels, loads that level's config, and then builds a passive skill
 * for the passive-skill and buff-for-player feat types. The getters read from the feat config, the
 * level config or the passive skill. They return 0 or null when the feat type or a missing skill
 * makes the value meaningless. A static helper gives the ship id for a config and level without
 * building an instance.
 */
namespace EllaLio.ProjectX.Common
{
    using System;
    using EllaLio.ConfigData;

    public class LBNpcCaptainFeats
    {
        protected ConfigDataNpcCaptainFeatsInfo m_confInfo;
        protected int m_level;
        protected ConfigDataNpcCaptainFeatsLevelInfo m_levelConf;
        protected LBPassiveSkill m_passiveSkill;

        /// <summary>
        /// The level is capped but never raised, so it must be at least 1, because LevelInfoIdList
        /// is indexed at m_level - 1. For example, with 5 level ids and level 8, m_level becomes 5
        /// and id index 4 is loaded. InitPassiveSkill must run after m_levelConf is set because it
        /// reads the skill id and level from it.
        /// </summary>
        public LBNpcCaptainFeats(ConfigDataNpcCaptainFeatsInfo info, int level)
        {
            this.m_confInfo = info;
            this.m_level = level;
            if (this.m_level > this.m_confInfo.LevelInfoIdList.Count)
            {
                this.m_level = this.m_confInfo.LevelInfoIdList.Count;
            }
            this.m_levelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsLevelInfo(this.m_confInfo.LevelInfoIdList[this.m_level - 1]);
            this.InitPassiveSkill();
        }

        /// <summary>
        /// Uses the same capping and index rule as the constructor but does not check the feat
        /// type. It returns 0 only when the loader finds no level config for the id.
        /// </summary>
        public static int GetNpcCaptainFeatsShipId(ConfigDataNpcCaptainFeatsInfo conf, int level)
        {
            if (level > conf.LevelInfoIdList.Count)
            {
                level = conf.LevelInfoIdList.Count;
            }
            ConfigDataNpcCaptainFeatsLevelInfo configDataNpcCaptainFeatsLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsLevelInfo(conf.LevelInfoIdList[level - 1]);
            if (configDataNpcCaptainFeatsLevelInfo != null)
            {
                return configDataNpcCaptainFeatsLevelInfo.NpcCaptainShipInfoId;
            }
            return 0;
        }

        public NpcCaptainFeatsType GetFeatsType()
        {
            return this.m_confInfo.FeatsType;
        }

        public int GetFeatsId()
        {
            return this.m_confInfo.ID;
        }

        /// <summary>
        /// Returns 0 when there is no next level, both for ship feats and at the top level. For
        /// example, with 3 configured levels, level 2 gives 3 and level 3 gives 0.
        /// </summary>
        public int GetFeatsNextLevel()
        {
            if (this.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                return 0;
            }
            if (this.m_level >= this.m_confInfo.LevelInfoIdList.Count)
            {
                return 0;
            }
            return (this.m_level + 1);
        }

        /// <summary>
        /// m_passiveSkill is null for feat types other than passive skill and buff-for-player, and
        /// also when the level's PassiveSkillId is 0, so this getter and the skill-level getter
        /// return 0 in those cases.
        /// </summary>
        public int GetFeatsPassiveSkillId()
        {
            if (this.m_passiveSkill != null)
            {
                return this.m_passiveSkill.GetConfId();
            }
            return 0;
        }

        public int GetFeatsPassiveSkillLevel()
        {
            if (this.m_passiveSkill != null)
            {
                return this.m_passiveSkill.GetLevel();
            }
            return 0;
        }

        public int GetLevel()
        {
            return this.m_level;
        }

        public ConfigDataNpcCaptainFeatsLevelInfo GetLevelConf()
        {
            return this.m_levelConf;
        }

        /// <summary>
        /// Unlike the static GetNpcCaptainFeatsShipId, this checks the feat type and returns 0 for
        /// every type other than ship.
        /// </summary>
        public int GetNpcCaptainShipId()
        {
            if (this.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                return this.m_levelConf.NpcCaptainShipInfoId;
            }
            return 0;
        }

        public LBPassiveSkill GetPassiveSkill()
        {
            return this.m_passiveSkill;
        }

        public ConfigDataBufInfo GetPassiveSkillBufConfigInfo()
        {
            if (this.m_passiveSkill == null)
            {
                return null;
            }
            return this.m_passiveSkill.GetBufConfigInfo();
        }

        public int GetShipDependIndexInGrowthLine()
        {
            if (this.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                return this.m_levelConf.DependIndexInGrowthLine;
            }
            return 0;
        }

        /// <summary>
        /// A PassiveSkillId of 0 in the level config means no skill is created, so m_passiveSkill
        /// stays null.
        /// </summary>
        protected void InitPassiveSkill()
        {
            if ((this.m_confInfo.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_PassiveSkill) || (this.m_confInfo.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_BuffForPlayer))
            {
                if (this.m_levelConf.PassiveSkillId != 0)
                {
                    this.m_passiveSkill = new LBPassiveSkill(this.m_levelConf.PassiveSkillId, this.m_levelConf.PassiveSkillLevel);
                }
            }
        }

        public bool IsStatic()
        {
            return this.m_confInfo.IsStatic;
        }
    }
}
