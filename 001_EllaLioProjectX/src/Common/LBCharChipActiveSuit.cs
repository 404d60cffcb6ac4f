/*
 * Tracks one chip suit that is active on a character: the suit config looked up by id when
 * constructed, and the bufs the suit currently grants. The bufs are kept in the order added, so
 * RemoveLastActiveBuf takes back the newest one first.
 */
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LBCharChipActiveSuit
    {
        private List<LBBufBase> m_activeBufList;
        private ConfigDataCharChipSuitInfo m_chipSuitConf;

        public LBCharChipActiveSuit(int suitConfId)
        {
            this.m_activeBufList = new List<LBBufBase>();
            this.m_chipSuitConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipSuitInfo(suitConfId);
        }

        public ConfigDataCharChipSuitInfo GetConfInfo()
        {
            return this.m_chipSuitConf;
        }

        public int GetActiveBufCount()
        {
            return this.m_activeBufList.Count;
        }

        public void AddActiveBuf(LBBufBase buf)
        {
            this.m_activeBufList.Add(buf);
        }

        public List<LBBufBase> GetActiveBufList()
        {
            // Returns the live list, so adds and removals made later through this object show up
            // in it.
            return this.m_activeBufList;
        }

        public LBBufBase RemoveLastActiveBuf()
        {
            // Returns null on an empty list instead of throwing, so callers can pop until null.
            if (this.m_activeBufList.Count == 0)
                return null;
            LBBufBase lbBufBase = this.m_activeBufList[this.m_activeBufList.Count - 1];
            this.m_activeBufList.Remove(lbBufBase);
            return lbBufBase;
        }
    }
}
