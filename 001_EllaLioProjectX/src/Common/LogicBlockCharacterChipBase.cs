/*
 * Runs a character's chip loadout. Initialize pulls the chip data container, item store, character
 * and random source from the player context. It then builds slots for the current scheme and
 * attaches each slot's chip buf and random buf, plus suit bonus bufs, to this block's own buf
 * container. The Check methods validate set, unset, unlock and scheme-switch requests and report
 * failure through errCode. The Impl methods apply changes: they write slot records back to the
 * data container, detach and reattach bufs, rebuild suits and tell the character to refresh its
 * evaluate score. Initialize must run before the Check and Impl methods, since they read fields it
 * sets.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockCharacterChipBase
    {
        /// <summary>
        /// Source of saved schemes, the current scheme index and slot records; ChipSetImpl and
        /// ChipUnSetImpl write slot changes back through it.
        /// </summary>
        protected ICharacterChipDataContainer m_dc;

        /// <summary>
        /// Slots of the current scheme only. The initial capacity of 8 matches the 0..7 slot range
        /// the Check methods enforce.
        /// </summary>
        protected List<LBCharChipSlot> m_slotList;

        /// <summary>
        /// One entry per distinct suit among the equipped chips; InitChipSuit's lookup prevents
        /// duplicates.
        /// </summary>
        protected List<LBCharChipActiveSuit> m_activeSuitList;

        /// <summary>
        /// Holds every buf granted by slots and suits, so detaching from it is how a buf stops
        /// applying.
        /// </summary>
        protected LBBuffContainer m_bufContainer;

        protected LogicBlockItemStoreBase m_lbItemStore;

        protected LogicBlockCharacterBase m_lbCharacter;

        protected ILBPlayerContext m_lbPlayerCtx;

        protected System.Random m_rand;

        public LogicBlockCharacterChipBase()
        {
            this.m_slotList = new List<LBCharChipSlot>(8);
            this.m_activeSuitList = new List<LBCharChipActiveSuit>();
            this.m_bufContainer = new LBBuffContainer(null);
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            this.m_dc = lbPlayerCtx.GetCharacterChipDC();
            this.m_lbItemStore = lbPlayerCtx.GetLBItemStore();
            this.m_lbPlayerCtx = lbPlayerCtx;
            this.m_lbCharacter = lbPlayerCtx.GetLBCharacter();
            this.m_rand = lbPlayerCtx.GetRandom();
            this.InitCurrChipSchemeList();
            return true;
        }

        /// <summary>
        /// Full rebuild: clears slots, suits and the buf container, then recreates everything from
        /// the data container's current scheme.
        /// </summary>
        private void InitCurrChipSchemeList()
        {
            LBBufBase bufBase = null;
            this.m_slotList.Clear();
            this.m_activeSuitList.Clear();
            this.m_bufContainer.Clear(false);
            foreach (CharChipSchemeInfo charChipSchemeInfo in this.m_dc.GetChipSchemeList())
            {
                // Only the scheme whose index equals the current index contributes slots.
                if (charChipSchemeInfo.m_index != this.m_dc.GetCurrSchemeIndex())
                    continue;
                foreach (CharChipSlotInfo charChipSlotInfo in charChipSchemeInfo.m_slotList)
                {
                    LBCharChipSlot lbCharChipSlot = new LBCharChipSlot(charChipSlotInfo);
                    ConfigDataCharChipInfo charChipInfo = lbCharChipSlot.GetChipConfInfo();
                    // The chip's own buf is created before the slot's random buf; a zero id or a
                    // null from the factory adds nothing.
                    if (charChipInfo != null && charChipInfo.BufId != 0)
                    {
                        bufBase = this.m_lbPlayerCtx.GetBufFactory().CreateBuf(charChipInfo.BufId, 0U);
                        if (bufBase != null)
                            lbCharChipSlot.AddActiveBuf(bufBase);
                    }
                    if (charChipSlotInfo != null && charChipSlotInfo.m_randomBuf != 0)
                    {
                        bufBase = this.m_lbPlayerCtx.GetBufFactory().CreateBuf(charChipSlotInfo.m_randomBuf, 0U);
                        if (bufBase != null)
                            lbCharChipSlot.AddActiveBuf(bufBase);
                    }
                    // Attached only after both bufs are collected, so the slot's list and the
                    // container stay in step.
                    foreach (LBBufBase buf in lbCharChipSlot.GetActiveBufList())
                        this.m_bufContainer.AttachBuf(buf, null, 0U, 0U, null, 0.0f, EquipType.EquipType_Max);
                    this.m_slotList.Add(lbCharChipSlot);
                }
            }
            // Suits are computed after every slot exists, because counting a suit's chips walks
            // the whole slot list.
            this.InitChipSuit();
        }

        public List<LBCharChipSlot> GetSlotList()
        {
            return this.m_slotList;
        }

        public LBCharChipSlot GetSlotByIndex(int index)
        {
            // Returns null only for indexes past the end; the Check methods reject negative
            // indexes before the Impl methods use them.
            if (index < this.m_slotList.Count)
                return this.m_slotList[index];
            return null;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure sets its code: mothership presence,
        /// slot range, slot config, level, item existence, then item kind and count. For example,
        /// slotIndex 3 reads slot config 4; if its DependLevel is 20 and the character is level 15,
        /// the result is -176. An occupied slot passes, because ChipSetImpl swaps the chip and
        /// reports the old id.
        /// </summary>
        public bool CheckChipSet(int slotIndex, int itemStoreIndex, out int errCode)
        {
            errCode = 0;
            if (!this.m_lbCharacter.IsStayWithMotherShip())
            {
                errCode = int.MinValue;
                return false;
            }
            if (slotIndex < 0 || slotIndex >= 8)
            {
                errCode = -172;
                return false;
            }
            ConfigDataCharChipSlotInfo charChipSlotInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipSlotInfo(slotIndex + 1);
            if (charChipSlotInfo == null)
            {
                errCode = -175;
                return false;
            }
            int dependLevel = charChipSlotInfo.DependLevel;
            if (dependLevel > this.m_lbCharacter.GetLevel())
            {
                errCode = -176;
                return false;
            }
            LBStoreItem itemByIndex = this.m_lbItemStore.GetItemByIndex(itemStoreIndex);
            if (itemByIndex == null)
            {
                errCode = -173;
                return false;
            }
            if (!itemByIndex.IsInBaseStore() || itemByIndex.GetItemType() != StoreItemType.StoreItemType_Chip || itemByIndex.GetItemCount() <= 0)
            {
                errCode = -174;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The code -172 covers both an out-of-range index and a slot with no chip.
        /// </summary>
        public bool CheckChipUnSet(int slotIndex, out int errCode)
        {
            errCode = 0;
            if (!this.m_lbCharacter.IsStayWithMotherShip())
            {
                errCode = int.MinValue;
                return false;
            }
            if (slotIndex < 0 || slotIndex >= 8)
            {
                errCode = -172;
                return false;
            }
            LBCharChipSlot slotByIndex = this.GetSlotByIndex(slotIndex);
            if (slotByIndex == null || slotByIndex.GetChip() == null)
            {
                errCode = -172;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks the first locked scheme in list order and only reports the price; nothing is
        /// deducted here. A scheme with m_index 1 costs the Cost2 constant and any other costs
        /// Cost3. So if scheme 0 is unlocked and scheme 1 locked, the price is Cost2. With no
        /// locked scheme left, the code is int.MinValue.
        /// </summary>
        public bool CheckChipUnLock(out int needTradeMoney, out int errCode)
        {
            errCode = 0;
            needTradeMoney = 0;
            CharChipSchemeInfo charChipSchemeInfo = null;
            foreach (CharChipSchemeInfo scheme in this.m_dc.GetChipSchemeList())
            {
                if (!scheme.m_unLock)
                {
                    charChipSchemeInfo = scheme;
                    break;
                }
            }
            if (charChipSchemeInfo == null)
            {
                errCode = int.MinValue;
                return false;
            }
            needTradeMoney = charChipSchemeInfo.m_index != 1 ? ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ChipSchemeUnlockTradeMoneyCost3).Value : ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ChipSchemeUnlockTradeMoneyCost2).Value;
            if (this.m_lbCharacter.GetTradeMoney() >= (ulong)(long)needTradeMoney)
                return true;
            errCode = -198;
            return false;
        }

        /// <summary>
        /// Valid targets are indexes 0..2 that differ from the current scheme and are unlocked;
        /// every failure returns int.MinValue.
        /// </summary>
        public bool CheckSchemeSwitch(int index, out int errCode)
        {
            errCode = 0;
            if (index < 0 || index >= 3)
            {
                errCode = int.MinValue;
                return false;
            }
            if (index == this.m_dc.GetCurrSchemeIndex())
            {
                errCode = int.MinValue;
                return false;
            }
            CharChipSchemeInfo schemeByIndex = this.m_dc.GetChipSchemeByIndex(index);
            if (schemeByIndex != null && schemeByIndex.m_unLock)
                return true;
            errCode = int.MinValue;
            return false;
        }

        public void ChipSchemeSwitchImpl(int switchIndex)
        {
            // The data container switches first so that InitCurrChipSchemeList reads the new
            // current index when it rebuilds.
            this.m_dc.SwitchScheme(switchIndex);
            this.InitCurrChipSchemeList();
            this.m_lbCharacter.OnCharacterEvaluateScoreUpdate();
        }

        /// <summary>
        /// For each suit not yet active, creates its entry and walks all slots again; each slot
        /// holding that suit unlocks the next BufIdList entry. With BufIdList [101, 102] and three
        /// slots of that suit, the first two yield bufs 101 and 102, and the third hits the length
        /// check and stops. A zero entry adds no buf and does not advance num.
        /// </summary>
        protected void InitChipSuit()
        {
            foreach (LBCharChipSlot slot1 in this.m_slotList)
            {
                ConfigDataCharChipSuitInfo chipSetConfInfo1 = slot1.GetChipSetConfInfo();
                // The lookup keeps a suit shared by several slots from being built once per slot.
                if (chipSetConfInfo1 != null && this.GetCharChipActiveSuit(chipSetConfInfo1.ID) == null)
                {
                    LBCharChipActiveSuit charChipActiveSuit = new LBCharChipActiveSuit(chipSetConfInfo1.ID);
                    this.m_activeSuitList.Add(charChipActiveSuit);
                    int num = 0;
                    foreach (LBCharChipSlot slot2 in this.m_slotList)
                    {
                        ConfigDataCharChipSuitInfo chipSetConfInfo2 = slot2.GetChipSetConfInfo();
                        if (chipSetConfInfo2 == null || chipSetConfInfo1.ID != chipSetConfInfo2.ID)
                            continue;
                        if (chipSetConfInfo1.BufIdList.Count <= num)
                            break;
                        if (chipSetConfInfo1.BufIdList[num] != 0)
                        {
                            LBBufBase buf = this.m_lbPlayerCtx.GetBufFactory().CreateBuf(chipSetConfInfo2.BufIdList[num], 0U);
                            charChipActiveSuit.AddActiveBuf(buf);
                            ++num;
                        }
                    }
                    foreach (LBBufBase buf in charChipActiveSuit.GetActiveBufList())
                        this.m_bufContainer.AttachBuf(buf, null, 0U, 0U, null, 0.0f, EquipType.EquipType_Max);
                }
            }
        }

        public LBCharChipActiveSuit GetCharChipActiveSuit(int suitId)
        {
            foreach (LBCharChipActiveSuit charChipActiveSuit in this.m_activeSuitList)
            {
                if (charChipActiveSuit.GetConfInfo().ID == suitId)
                    return charChipActiveSuit;
            }
            return null;
        }

        /// <summary>
        /// Detaches every suit buf before clearing, so no stale suit bonus stays attached when
        /// InitChipSuit rebuilds from the current slots.
        /// </summary>
        protected void UpdateChipSuit()
        {
            foreach (LBCharChipActiveSuit activeSuit in this.m_activeSuitList)
            {
                foreach (LBBufBase buf in activeSuit.GetActiveBufList())
                    this.m_bufContainer.DetachBuf(buf, false, false);
            }
            this.m_activeSuitList.Clear();
            this.InitChipSuit();
        }

        /// <summary>
        /// Expects a slot at slotIndex. If a chip is already there, its bufs are detached and its
        /// id is returned in orgChipId. The new record is written to the data container, the random
        /// buf and chip buf are attached, and suits are rebuilt because suit counts may have
        /// changed. Returns the record that was written.
        /// </summary>
        protected CharChipSlotInfo ChipSetImpl(int slotIndex, int chipId, int randomBuf, out int orgChipId)
        {
            orgChipId = 0;
            LBCharChipSlot slotByIndex = this.GetSlotByIndex(slotIndex);
            if (slotByIndex.GetChip() != null)
            {
                orgChipId = slotByIndex.GetChip().GetChipId();
                foreach (LBBufBase activeBuf in slotByIndex.GetActiveBufList())
                    this.m_bufContainer.DetachBuf(activeBuf, false, false);
                slotByIndex.RemoveAllActiveBuf();
            }
            LBCharChip chip = new LBCharChip(chipId);
            slotByIndex.UpdateChip(chip);
            CharChipSlotInfo info = new CharChipSlotInfo() { m_index = slotByIndex.GetSlotIndex(), m_chipId = chipId, m_randomBuf = randomBuf };
            this.m_dc.UpdateChipSlotInfo(info);
            if (randomBuf != 0)
            {
                LBBufBase buf = this.m_lbPlayerCtx.GetBufFactory().CreateBuf(randomBuf, 0U);
                slotByIndex.AddActiveBuf(buf);
            }
            ConfigDataCharChipInfo chipConfInfo = slotByIndex.GetChipConfInfo();
            if (chipConfInfo != null && chipConfInfo.BufId != 0)
            {
                LBBufBase buf = this.m_lbPlayerCtx.GetBufFactory().CreateBuf(chipConfInfo.BufId, 0U);
                slotByIndex.AddActiveBuf(buf);
            }
            foreach (LBBufBase buf in slotByIndex.GetActiveBufList())
                this.m_bufContainer.AttachBuf(buf, null, 0U, 0U, null, 0.0f, EquipType.EquipType_Max);
            this.UpdateChipSuit();
            this.m_lbCharacter.OnCharacterEvaluateScoreUpdate();
            return info;
        }

        /// <summary>
        /// Expects a chipped slot, as CheckChipUnSet ensures. The random buf is cleared along with
        /// the chip, and the removed chip's id is returned.
        /// </summary>
        protected int ChipUnSetImpl(int slotIndex)
        {
            LBCharChipSlot slotByIndex = this.GetSlotByIndex(slotIndex);
            int chipId = slotByIndex.GetChip().GetChipId();
            foreach (LBBufBase activeBuf in slotByIndex.GetActiveBufList())
                this.m_bufContainer.DetachBuf(activeBuf, false, false);
            slotByIndex.RemoveAllActiveBuf();
            slotByIndex.UpdateChip(null);
            CharChipSlotInfo info = new CharChipSlotInfo() { m_index = slotByIndex.GetSlotIndex(), m_chipId = 0, m_randomBuf = 0 };
            this.m_dc.UpdateChipSlotInfo(info);
            this.UpdateChipSuit();
            this.m_lbCharacter.OnCharacterEvaluateScoreUpdate();
            return chipId;
        }

        public LBBuffContainer GetBufContainer()
        {
            return this.m_bufContainer;
        }

        /// <summary>
        /// Sums CharacterScore over equipped chips only; suit and random bufs add nothing. For
        /// example, chips scoring 30 and 45 give 75, and empty slots give 0.
        /// </summary>
        public int GetCharacterEvaluateScore()
        {
            int num = 0;
            foreach (LBCharChipSlot slot in this.m_slotList)
            {
                ConfigDataCharChipInfo chipConfInfo = slot.GetChipConfInfo();
                if (chipConfInfo != null)
                    num += chipConfInfo.CharacterScore;
            }
            return num;
        }
    }
}
