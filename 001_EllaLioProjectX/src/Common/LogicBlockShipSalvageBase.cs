/*
 * Decides whether a ship in a hangar slot can be salvaged or discarded, and carries out that
 * change. Initialize takes the player context, the salvage data container, the item store (kfx)
 * and the hangar block, so the hangar block must already be in the context. CheckSalvageHangarShip
 * reports through its out parameters which resource a salvage would spend: a free daily count, a
 * salvage item or real money. SalvageShipImpl then changes only the ship. It repairs the ship in
 * place for a salvage and removes it through the hangar block for a discard.
 */
namespace EllaLio.ProjectX.Common
{
    using System;
    using EllaLio.ConfigData;
    using System.Collections.Generic;

    [Serializable]
    public abstract class LogicBlockShipSalvageBase
    {
        protected LogicBlockItemStoreBase kfx;
        protected LogicBlockShipHangarsBase m_lbShipHangars;
        protected ILBPlayerContext m_playerCtx;
        protected IShipSalvageDataContainer m_dc;
        public int m_dailyShipSalvageCountLimit;

        protected LogicBlockShipSalvageBase()
        {
        }

        /// <summary>
        /// The first two checks match the hangar block's index and empty-slot codes. Salvage is
        /// allowed only for a PVE-destroyed ship. The discard path, with isSalvageShip false,
        /// accepts any destroy state other than None.
        /// </summary>
        public bool CheckSalvageHangarShip(int hangarIndex, bool isSalvageShip, out int errorCode, out bool useSalvageDailyCount, out int useSalvageItemId, out int useRealMoneyCount)
        {
            useSalvageDailyCount = false;
            useSalvageItemId = 0;
            useRealMoneyCount = 0;
            if ((hangarIndex < 0) || (hangarIndex >= this.m_lbShipHangars.GetHangerUnlockCount()))
            {
                errorCode = -201;
                return false;
            }
            ILBStaticPlayerShip shipByHangarIndex = this.m_lbShipHangars.GetLBStaticPlayerShipByHangarIndex(hangarIndex);
            if (shipByHangarIndex == null)
            {
                errorCode = -204;
                return false;
            }
            ShipDestroyState shipDestroyState = shipByHangarIndex.GetLBStaticBasicCtx().GetShipDestroyState();
            if (isSalvageShip)
            {
                if (shipDestroyState != ShipDestroyState.PVEDestroy)
                {
                    errorCode = -214;
                    return false;
                }
                errorCode = 0;
                // The payment order is free daily count, then salvage items, then real money. For
                // example, with an extra daily count of 3 and 1 used, the free count is chosen and
                // no item or money is checked.
                int intValue = this.m_playerCtx.GetLBCustomizedParameter().GetIntValue(CustomizedParameter.CustomizedParameter_ExtraDailyShipSalvageCount);
                if ((intValue > 0) && (this.m_dc.GetUsedDailyShipSalvageCount() < intValue))
                {
                    useSalvageDailyCount = true;
                    return true;
                }
                int salvageItemCount = 0;
                // The reported item id comes from the first store entry, while the count is summed
                // across every entry of this item type. The money cost is read from config and is
                // only used once no salvage items are counted. The call returns -215 when the
                // player's real money is below that cost.
                List<LBStoreItem> mSStoreItemListByNormalItemType = this.kfx.GetMSStoreItemListByNormalItemType(NormalItemType.NormalItemType_HangarShipSalvage);
                if (mSStoreItemListByNormalItemType != null)
                {
                    useSalvageItemId = mSStoreItemListByNormalItemType[0].GetConfId();
                    foreach (LBStoreItem item in mSStoreItemListByNormalItemType)
                    {
                        salvageItemCount += item.GetItemCount();
                    }
                }
                if (salvageItemCount > 0)
                {
                    return true;
                }
                useRealMoneyCount = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.CONFIGABLE_CONST_PVE_UNPACK_DESTROYED_SHIP_COST_RMB_COUNT).Value;
                if (this.m_playerCtx.GetLBCharacter().GetRealMoney() >= (ulong) useRealMoneyCount)
                {
                    return true;
                }
                errorCode = -215;
                return false;
            }
            if (shipDestroyState == ShipDestroyState.None)
            {
                errorCode = -214;
                return false;
            }
            errorCode = 0;
            return true;
        }

        /// <summary>
        /// For example, an extra daily count of 3 with 1 used leaves 2. A count of 0, or a used
        /// count at or above the limit, gives 0 rather than a negative number.
        /// </summary>
        public int GetLeftDailyShipSalvageCount()
        {
            int intValue = this.m_playerCtx.GetLBCustomizedParameter().GetIntValue(CustomizedParameter.CustomizedParameter_ExtraDailyShipSalvageCount);
            if ((intValue > 0) && (intValue > this.m_dc.GetUsedDailyShipSalvageCount()))
            {
                return (intValue - this.m_dc.GetUsedDailyShipSalvageCount());
            }
            return 0;
        }

        public bool Initialize(ILBPlayerContext playerCtx)
        {
            this.m_playerCtx = playerCtx;
            this.m_dc = playerCtx.GetShipSalvageDC();
            this.kfx = playerCtx.GetLBItemStore();
            this.m_lbShipHangars = playerCtx.GetLBShipHangars();
            return true;
        }

        /// <summary>
        /// Does no validation, so it should follow a successful CheckSalvageHangarShip. It spends
        /// none of the daily count, items or money that the check chose. A salvage clears the
        /// ship's carried items, resets its destroy state to None and puts it back InHangar. A
        /// discard removes the ship and its store item entirely.
        /// </summary>
        protected void SalvageShipImpl(int hangarIndex, bool isSalvageShip)
        {
            if (isSalvageShip)
            {
                ILBStaticPlayerShip shipByHangarIndex = this.m_lbShipHangars.GetLBStaticPlayerShipByHangarIndex(hangarIndex);
                shipByHangarIndex.GetLBShipItemStore().DestoryAllShipStoreItems(OperateLogItemChangeType.DestroyShip);
                shipByHangarIndex.GetLBStaticBasicCtx().UpdateShipDestroyState(ShipDestroyState.None);
                shipByHangarIndex.GetLBStaticBasicCtx().UpdateShipState(ShipState.InHangar);
            }
            else
            {
                this.m_lbShipHangars.DestoryShipImpl(hangarIndex);
            }
        }
    }
}
