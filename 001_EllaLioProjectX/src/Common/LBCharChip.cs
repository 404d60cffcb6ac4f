/*
 * Wraps one chip by looking up its chip config by id when constructed and, only when that config
 * names a nonzero suit id, the suit config as well. Both lookups happen once, and the getters read
 * them back unchanged.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LBCharChip
    {
        protected ConfigDataCharChipInfo m_chipConf;
        protected ConfigDataCharChipSuitInfo m_chipSetConf;

        public LBCharChip(int confId)
        {
            this.m_chipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(confId);
            if (this.m_chipConf == null || this.m_chipConf.ChipSuitId == 0)
                return;
            this.m_chipSetConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipSuitInfo(this.m_chipConf.ChipSuitId);
        }

        public ConfigDataCharChipInfo GetChipConfInfo()
        {
            return this.m_chipConf;
        }

        public int GetChipId()
        {
            // An id with no config entry reports 0, the same value a slot record uses for an empty
            // slot.
            return this.m_chipConf != null ? this.m_chipConf.ID : 0;
        }

        public ConfigDataCharChipSuitInfo GetChipSuitConfInfo()
        {
            return this.m_chipSetConf;
        }
    }
}
