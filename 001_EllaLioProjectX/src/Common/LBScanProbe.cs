/*
 * Tracks the count and refill timing of one kind of scan probe. Every read comes from the
 * ScanProbeInfo held in m_readOnlyInfo. Every change is written through m_dc.UpdateScanProbeInfo,
 * which is always given the probe type, the new count and the new CD start time together. The
 * capacity and recharge CD for each probe type come from configurable constants. Each method first
 * checks its static DelegateBridge field; when that field is set, the call is forwarded to it and
 * the body is skipped.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    public class LBScanProbe
    {
        /// <summary>
        /// Source of the type, the current count and the CD start time for every getter. It is
        /// never assigned again after construction.
        /// </summary>
        protected ScanProbeInfo m_readOnlyInfo;
        /// <summary>
        /// Receives every state change, so no method writes to m_readOnlyInfo directly.
        /// </summary>
        protected ISignalDataContainer m_dc;
        /// <summary>
        /// When one of these static fields is non-null, the matching method forwards its arguments
        /// to the bridge and returns the bridge's result instead of running its own body.
        /// </summary>
        private static IL.DelegateBridge _c__Hotfix_ctor;
        private static IL.DelegateBridge __Hotfix_GetScanProbeType;
        private static IL.DelegateBridge __Hotfix_IsFull;
        private static IL.DelegateBridge __Hotfix_IsAvailable;
        private static IL.DelegateBridge __Hotfix_GetScanProbeCountMax;
        private static IL.DelegateBridge __Hotfix_GetCurrentCount;
        private static IL.DelegateBridge __Hotfix_IncreaseScanProbeCount;
        private static IL.DelegateBridge __Hotfix_IncreaseScanProbeCountDirectly;
        private static IL.DelegateBridge __Hotfix_DecreaseScanProbe;
        private static IL.DelegateBridge __Hotfix_GetScanProbeRechargeCD;
        private static IL.DelegateBridge __Hotfix_GetRechargeCDStarTime;
        private static IL.DelegateBridge __Hotfix_ResetRechargeCDStartTime;
        private static IL.DelegateBridge __Hotfix_IsRechargeCDEnd;

        public LBScanProbe(ScanProbeInfo info, ISignalDataContainer dc)
        {
            // Both fields are set before the bridge check, so a forwarded constructor already sees
            // them assigned.
            this.m_readOnlyInfo = info;
            this.m_dc = dc;
            IL.DelegateBridge hotfix = _c__Hotfix_ctor;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, info, dc);
            }
        }

        public ScanProbeType GetScanProbeType()
        {
            IL.DelegateBridge hotfix = __Hotfix_GetScanProbeType;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp2851(this);
            }
            return this.m_readOnlyInfo.m_type;
        }

        public bool IsFull()
        {
            IL.DelegateBridge hotfix = __Hotfix_IsFull;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp9(this);
            }
            // Uses >= so a count above the configured maximum also counts as full. With a maximum
            // of 5, counts 5 and 6 both give true.
            return this.m_readOnlyInfo.m_currCount >= this.GetScanProbeCountMax();
        }

        public bool IsAvailable()
        {
            IL.DelegateBridge hotfix = __Hotfix_IsAvailable;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp9(this);
            }
            // True for any positive count; zero or a negative count gives false.
            return this.m_readOnlyInfo.m_currCount > 0;
        }

        protected int GetScanProbeCountMax()
        {
            IL.DelegateBridge hotfix = __Hotfix_GetScanProbeCountMax;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp69(this);
            }
            // Delegate and Manual types each read their own constant, and any other type falls
            // through to the PVP constant.
            if (this.m_readOnlyInfo.m_type == ScanProbeType.DelegateScanProbe)
            {
                return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_DelegateScanProbeCountMax).Value;
            }
            if (this.m_readOnlyInfo.m_type == ScanProbeType.ManualScanProbe)
            {
                return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_ManualScanProbeCountMax).Value;
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_PVPScanProbeCountMax).Value;
        }

        public int GetCurrentCount()
        {
            IL.DelegateBridge hotfix = __Hotfix_GetCurrentCount;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp69(this);
            }
            return this.m_readOnlyInfo.m_currCount;
        }

        public void IncreaseScanProbeCount(int count = 1, bool isByItem = false)
        {
            IL.DelegateBridge bridge = __Hotfix_IncreaseScanProbeCount;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp238(this, count, isByItem);
            }
            else
            {
                // The first write stores the raised count and keeps the old CD start time. IsFull
                // and GetCurrentCount below read m_readOnlyInfo, so they see the raised count only
                // if this write is reflected in that object.
                this.m_dc.UpdateScanProbeInfo(this.GetScanProbeType(), this.GetCurrentCount() + count, this.GetRechargeCDStarTime());
                DateTime minValue = DateTime.MinValue;
                if (!this.IsFull())
                {
                    // Full leaves MinValue. Otherwise a refill moves the CD start forward by one
                    // recharge CD, and an item-driven increase keeps it unchanged. Example: start
                    // T and CD 600 give T+600s when isByItem is false, and T when it is true.
                    minValue = !isByItem ? this.m_readOnlyInfo.m_cdStartTime.AddSeconds(this.GetScanProbeRechargeCD()) : this.m_readOnlyInfo.m_cdStartTime;
                }
                this.m_dc.UpdateScanProbeInfo(this.GetScanProbeType(), this.GetCurrentCount(), minValue);
            }
        }

        public void IncreaseScanProbeCountDirectly(int count)
        {
            IL.DelegateBridge hotfix = __Hotfix_IncreaseScanProbeCountDirectly;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp31(this, count);
            }
            else
            {
                // Zero or a negative count writes nothing.
                if (count <= 0)
                {
                    return;
                }
                int newCount = this.GetCurrentCount() + count;
                DateTime rechargeCDStarTime = this.GetRechargeCDStarTime();
                // The sum is not clamped, so current 3 plus 4 with a maximum of 5 stores 7.
                // Reaching or passing the maximum clears the CD start to MinValue.
                if (newCount >= this.GetScanProbeCountMax())
                {
                    rechargeCDStarTime = DateTime.MinValue;
                }
                this.m_dc.UpdateScanProbeInfo(this.GetScanProbeType(), newCount, rechargeCDStarTime);
            }
        }

        public void DecreaseScanProbe(DateTime currTime)
        {
            IL.DelegateBridge hotfix = __Hotfix_DecreaseScanProbe;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp94(this, currTime);
                return;
            }
            // Fullness is read before the decrement so the transition from full to not full can be
            // detected.
            bool isOldFull = this.IsFull();
            this.m_dc.UpdateScanProbeInfo(this.GetScanProbeType(), this.GetCurrentCount() - 1, this.GetRechargeCDStarTime());
            // The CD start is reset to currTime only on leaving the full state. Example: with a
            // maximum of 5, going from 5 to 4 restarts the timer, while going from 4 to 3 keeps
            // the existing start.
            if (isOldFull && !this.IsFull())
            {
                this.ResetRechargeCDStartTime(currTime);
            }
        }

        public int GetScanProbeRechargeCD()
        {
            IL.DelegateBridge hotfix = __Hotfix_GetScanProbeRechargeCD;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp69(this);
            }
            // Returns seconds, since callers pass the value to DateTime.AddSeconds. The type is
            // chosen the same way as in GetScanProbeCountMax.
            if (this.m_readOnlyInfo.m_type == ScanProbeType.DelegateScanProbe)
            {
                return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_DelegateScanProbeRechargeCD).Value;
            }
            if (this.m_readOnlyInfo.m_type == ScanProbeType.ManualScanProbe)
            {
                return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_ManualScanProbeRechargeCD).Value;
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_PVPScanProbeRechargeCD).Value;
        }

        public DateTime GetRechargeCDStarTime()
        {
            IL.DelegateBridge hotfix = __Hotfix_GetRechargeCDStarTime;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp95(this);
            }
            return this.m_readOnlyInfo.m_cdStartTime;
        }

        protected void ResetRechargeCDStartTime(DateTime startTime)
        {
            IL.DelegateBridge hotfix = __Hotfix_ResetRechargeCDStartTime;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp94(this, startTime);
            }
            else
            {
                this.m_dc.UpdateScanProbeInfo(this.GetScanProbeType(), this.GetCurrentCount(), startTime);
            }
        }

        public bool IsRechargeCDEnd(DateTime currTime)
        {
            IL.DelegateBridge hotfix = __Hotfix_IsRechargeCDEnd;
            if (hotfix != null)
            {
                return hotfix.__Gen_Delegate_Imp1494(this, currTime);
            }
            DateTime rechangeCDStarTime = this.GetRechargeCDStarTime();
            // The comparison is strict. With start T and CD 600, it is true only once currTime is
            // later than T+600s. A MinValue start yields true for any ordinary current time.
            return (rechangeCDStarTime.AddSeconds(this.GetScanProbeRechargeCD()) < currTime);
        }
    }
}
