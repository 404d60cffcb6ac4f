/*
 * Holds the runtime state of one chip slot: the saved slot record it was built from, the chip
 * currently in it, the bufs the slot currently contributes, and the slot's config. The owning
 * logic block swaps chips in through UpdateChip and is responsible for detaching bufs before it
 * clears them.
 */
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LBCharChipSlot
    {
        /// <summary>
        /// Kept as passed in; UpdateChip and the buf methods never touch it, so GetSlotIndex and
        /// GetChipSlotRandomBuf keep reporting the values from construction.
        /// </summary>
        private CharChipSlotInfo m_readonlyCacheInfo;
        private LBCharChip m_chip;
        private List<LBBufBase> m_activeBufList;
        private ConfigDataCharChipSlotInfo m_slotConfInfo;

        public LBCharChipSlot(CharChipSlotInfo info)
        {
            this.m_activeBufList = new List<LBBufBase>();
            this.m_readonlyCacheInfo = info;
            // A chip id of 0 marks an empty slot, leaving m_chip null.
            if (info.m_chipId != 0)
                this.m_chip = new LBCharChip(info.m_chipId);
            // Slot config ids are one-based, so index 0 reads config 1 and index 7 reads config 8.
            this.m_slotConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipSlotInfo(this.m_readonlyCacheInfo.m_index + 1);
        }

        public int GetSlotIndex()
        {
            return this.m_readonlyCacheInfo.m_index;
        }

        public LBCharChip GetChip()
        {
            return this.m_chip;
        }

        public void UpdateChip(LBCharChip chip)
        {
            this.m_chip = chip;
        }

        /// <summary>
        /// Null both for an empty slot and for a chip id that had no config entry.
        /// </summary>
        public ConfigDataCharChipInfo GetChipConfInfo()
        {
            if (this.m_chip != null)
                return this.m_chip.GetChipConfInfo();
            return null;
        }
        public ConfigDataCharChipSuitInfo GetChipSetConfInfo()
        {
            if (this.m_chip != null)
                return this.m_chip.GetChipSuitConfInfo();
            return null;
        }

        public ConfigDataCharChipSlotInfo GetChipSlotConfInfo()
        {
            return this.m_slotConfInfo;
        }

        public void AddActiveBuf(LBBufBase buf)
        {
            this.m_activeBufList.Add(buf);
        }

        public void RemoveAllActiveBuf()
        {
            this.m_activeBufList.Clear();
        }

        /// <summary>
        /// Live list; clearing it through RemoveAllActiveBuf does not detach the bufs from any
        /// container, so the owner detaches them first.
        /// </summary>
        public List<LBBufBase> GetActiveBufList()
        {
            return this.m_activeBufList;
        }

        public int GetChipSlotRandomBuf()
        {
            return this.m_readonlyCacheInfo.m_randomBuf;
        }
    }
}
