/*
 * Client-side chip logic that applies chip changes to local state on top of
 * LogicBlockCharacterChipBase. Setting a chip first removes one item from the item store and then
 * fills the slot through ChipSetImpl, while unsetting and switching schemes delegate straight to
 * the base implementations. Unlocking a scheme deducts trade money from the character block before
 * calling m_dc. The query methods read schemes from m_dc and count suit pieces across m_slotList.
 */
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockCharacterChipClient : LogicBlockCharacterChipBase
    {
        public LogicBlockCharacterChipClient()
        {
        }

        public void ChipSet(int slotIndex, int itemStoreIndex, CharChipSlotInfo chipSlotInfo)
        {
            // delete原本的chip
            int retCode = 0;
            // The count argument is 1, so exactly one item is taken from the store entry at
            // itemStoreIndex before the slot is filled.
            m_lbItemStore.RemoveMSStoreItemByIndex(itemStoreIndex, 1, out retCode);

            // set
            int charChipId;
            // Slot index, chip id and random buf all come from chipSlotInfo; the produced
            // charChipId is not read afterwards.
            ChipSetImpl(chipSlotInfo.m_index, chipSlotInfo.m_chipId, chipSlotInfo.m_randomBuf, out charChipId);
        }

        public void ChipUnSet(int slotIndex)
        {
            ChipUnSetImpl(slotIndex);
        }

        public void ChipSchemeUnlock(int needTradeMoney)
        {
            // Negating the cost turns the modify call into a deduction, e.g. 300 becomes -300, and
            // it happens before the scheme is unlocked.
            m_lbCharacter.ModifyTradeMoney(-1 * needTradeMoney);
            m_dc.SchemeUnlock();
        }

        public void ChipSchemeSwitch(int switchIndex)
        {
            ChipSchemeSwitchImpl(switchIndex);
        }

        /// <summary>
        /// Walks every slot and counts those whose chip suit config has the given ID; slots with no
        /// suit info are skipped, so e.g. two of three slots holding suit 5 give 2, and a suit that
        /// is not equipped gives 0.
        /// </summary>
        public int GetEquippedChipCountBySuitId(int suitId)
        {
            int cnt = 0;
            foreach (LBCharChipSlot slot in m_slotList)
            {
                ConfigDataCharChipSuitInfo equippedChipSuitInfo = slot.GetChipSetConfInfo();
                if (equippedChipSuitInfo != null && equippedChipSuitInfo.ID == suitId)
                {
                    cnt++;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Returns whatever list m_dc holds; nothing here copies it.
        /// </summary>
        public List<CharChipSchemeInfo> GetSchemeList()
        {
            return m_dc.GetChipSchemeList();
        }

        public int GetCurrSchemeIndex()
        {
            return m_dc.GetCurrSchemeIndex();
        }

        public CharChipSchemeInfo GetChipSchemeByIndex(int index)
        {
            return m_dc.GetChipSchemeByIndex(index);
        }
    }
}
