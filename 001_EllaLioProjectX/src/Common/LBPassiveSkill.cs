/*
 * Wraps one passive skill at a given level and looks up its static config, its level entry, and
 * either a buf config or a driving license config through ConfigDataHelper.ConfigDataLoader.
 * Reinitialize does all of these lookups, and most getters only return the cached results. The
 * name and the skill-point total are read again from the string table or loader on each call. The
 * active buf is not created here; callers attach it with SetActiveBuf.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBPassiveSkill
    {
        protected int m_id;
        protected int m_level;

        protected ConfigDataPassiveSkillInfo m_skillConf;
        protected ConfigDataPassiveSkillLevelInfo m_levelConf;
        protected ConfigDataBufInfo m_bufConf;
        protected LBBufBase m_activeBuf;
        protected List<LBPassiveSkill> m_dependPassiveSkillList;

        protected ConfigDataDrivingLicenseInfo m_drivingLicenseConf;

        public LBPassiveSkill(int confId, int level)
        {
            Reinitialize(confId, level);
        }

        public void Reinitialize(int confId, int level)
        {
            m_skillConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillInfo(confId);
            // If the skill id is unknown, the method returns before changing any field, so id,
            // level and cached configs keep their earlier values, or their defaults on first
            // construction.
            if (m_skillConf == null)
            {
                return;
            }

            m_level = level;
            m_id = confId;

            // Levels above the configured count are clamped, so level 7 with 5 level entries
            // becomes 5. Levels below 1 are not adjusted, so the caller must pass at least 1.
            if (m_level > m_skillConf.LevelInfoIdList.Count)
            {
                m_level = m_skillConf.LevelInfoIdList.Count;
            }

            // 等级从1开始
            m_levelConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(m_skillConf.LevelInfoIdList[m_level - 1]);
            if (m_levelConf == null)
            {
                return;
            }

            // The level entry's BufId is read either as a buf id or as a driving license id,
            // depending on the skill's flag.
            if(!IsDrivingLicenseSkill())
            {
                m_bufConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(m_levelConf.BufId);
            }
            else
            {
                m_drivingLicenseConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(m_levelConf.BufId);
            }
        }

        public int GetConfId()
        {
            return m_id;
        }

        public ConfigDataPassiveSkillInfo GetConfPassiveSkill()
        {
            return m_skillConf;
        }

        public ConfigDataPassiveSkillLevelInfo GetConfPassiveSkillLevelConfInfo()
        {
            return m_levelConf;
        }

        public string GetName()
        {
            return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(m_skillConf.NameStrKey);
        }

        public int GetLevel()
        {
            return m_level;
        }

        /// <summary>
        /// Adds the SkillPoint of every level entry from 1 up to the current level; with per-level
        /// points of 10, 20 and 40 at level 3, the result is 70.
        /// </summary>
        public int GetAllNeedSkillPoint()
        {
            int sum = 0;
            ConfigDataPassiveSkillLevelInfo confInfo;
            for (int lv = m_level; lv > 0; lv--)
            {
                confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(m_skillConf.LevelInfoIdList[lv - 1]);
                sum += confInfo.SkillPoint;
            }

            return sum;
        }

        /// <summary>
        /// Each flag check tests one SkillFlag bit in the skill config's Flag field, and the bits
        /// are tested independently of each other.
        /// </summary>
        public bool IsOnlyInStation()
        {
            return (m_skillConf.Flag & (int)SkillFlag.OnlyInStation) != 0 ? true : false;
        }

        public bool IsOnlyInSpace()
        {
            return (m_skillConf.Flag & (int)SkillFlag.OnlyInSpace) != 0 ? true : false;
        }

        public bool IsDrivingLicenseSkill()
        {
            return (m_skillConf.Flag & (int)SkillFlag.IsDrivingLicense) != 0 ? true : false;
        }

        public ConfigDataBufInfo GetBufConfigInfo()
        {
            return m_bufConf;
        }

        public ConfigDataDrivingLicenseInfo GetDrivingLicenseInfo()
        {
            return m_drivingLicenseConf;
        }

        public void SetActiveBuf(LBBufBase activeBuf)
        {
            m_activeBuf = activeBuf;
        }

        public LBBufBase GetActiveBuf()
        {
            return m_activeBuf;
        }

        public string GetIconArtResString()
        {
            return m_skillConf.IconArtResString;
        }
    }
}
