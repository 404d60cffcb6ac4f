/*
 * Wraps a driving license id around a passive skill: SetPassiveSkill stores the skill and caches
 * its license config, and GetLevel reads the level from that skill, returning 0 until one is set.
 * A static helper finds the license id whose config matches a ship config's type, grand faction
 * and rank.
 */
using System;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 驾照类，先做为虚技能看待
    /// </summary>
    public class LBDrivingLicense
    {
        private int m_id;
        private LBPassiveSkill m_internalSkill;
        private EllaLio.ConfigData.ConfigDataDrivingLicenseInfo m_confInfo;

        public LBDrivingLicense(int id)
        {
            m_id = id;
        }

        public void SetPassiveSkill(LBPassiveSkill skill)
        {
            m_internalSkill = skill;
            m_confInfo = skill.GetDrivingLicenseInfo();
        }
        
        public int GetId()
        {
            return m_id;
        }

        public EllaLio.ConfigData.ConfigDataDrivingLicenseInfo GetDrivingLicenseConf()
        {
            return m_confInfo;
        }

        public int GetLevel()
        {
            if (null == m_internalSkill)
                return 0;

            return m_internalSkill.GetLevel();
        }

        /// <summary>
        /// Returns the key of the first matching entry in the loader's enumeration order; 0 means
        /// no license config matched.
        /// </summary>
        public static int GetDrivingLicenseIdByShipConfig(EllaLio.ConfigData.ConfigDataSpaceShipInfo shipConf)
        {
            var licenseIds = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataDrivingLicenseInfo();
            foreach(var kvp in licenseIds)
            {
                var conf = kvp.Value;
                if(conf.Type == shipConf.Type && conf.GrandFaction == shipConf.GrandFaction && conf.Rank == shipConf.Rank)
                {
                    return kvp.Key;
                }
            }
            return 0;
        }
    }
}
