/*
 * Scales one global equipment-group property by how many enemy or friendly targets are near the
 * owner ship. PostInitialize checks the configured properties and reads eight parameters that set
 * a count range, the factors at each end of that range and the factors used outside it.
 * GetPropertiesByIdAdd_ looks up a property's base value and, for the one dependent property,
 * multiplies it by GetModifyFactor. GetModifyFactor maps the nearby-target count from
 * GetLocalTargetCount onto a factor. GetLocalTargetCount recounts only after its cooldown has
 * passed and returns the cached count until then, so PostInitialize must run before any lookup.
 */
using EllaLio.ConfigData;
using Dest.Math;
using IL;
using System;
using System.Collections.Generic;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBTacticalEquipGroupPropertiesProviderByLocalTargetCount : LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase
    {
        /// <summary>
        /// Last computed count, returned while m_nextCalcTargetCountTime is still ahead of the
        /// context's current time.
        /// </summary>
        protected int m_localTargetCountCache;
        protected uint m_nextCalcTargetCountTime;
        /// <summary>
        /// Filled from the config Params in PostInitialize; if fewer than eight params are
        /// configured they all stay zero.
        /// </summary>
        protected float m_localTargetMin;
        protected float m_localTargetCountMax;
        protected float m_factor4LocalTargetCountMin;
        protected float m_factor4LocalTargetCountMax;
        protected float m_factor4LessMinLocalTargetCount;
        protected float m_factor4MoreMaxLocalTargetCount;
        /// <summary>
        /// Chooses which IFF list is scanned; the zero default is Enemy, the enum's first member.
        /// </summary>
        protected TargetType m_paramTargetType;
        /// <summary>
        /// Radius for counting targets, squared before it is compared in GetLocalTargetCount.
        /// </summary>
        protected int m_paramDistance;
        /// <summary>
        /// Added to the current context time after each recount, so the count is reused until that
        /// many time units have passed.
        /// </summary>
        protected uint CalcLocalTargetCountCDTime;
        /// <summary>
        /// Each static bridge, when non-null, replaces the body of its matching member and the
        /// local logic is skipped.
        /// </summary>
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_PostInitialize;
        private static DelegateBridge __Hotfix_GetPropertiesByIdAdd_;
        private static DelegateBridge __Hotfix_GetModifyFactor;
        private static DelegateBridge __Hotfix_IsPropertyCalculateDependOnLocalTargetCount;
        private static DelegateBridge __Hotfix_CalcPropertiesDependOnLocalTargetCount;
        private static DelegateBridge __Hotfix_GetLocalTargetCount;
        private static DelegateBridge __Hotfix_get_LocalTargetCountMin;
        private static DelegateBridge __Hotfix_get_LocalTargetCountMax;
        private static DelegateBridge __Hotfix_get_Factor4LocalTargetCountMin;
        private static DelegateBridge __Hotfix_get_Factor4LocalTargetCountMax;
        private static DelegateBridge __Hotfix_get_Factor4LessMinLocalTargetCount;
        private static DelegateBridge __Hotfix_get_Factor4MoreMaxLocalTargetCount;

        public LBTacticalEquipGroupPropertiesProviderByLocalTargetCount(ILBInSpaceShip ownerShip) : base(ownerShip)
        {
            // Set before the bridge check, so the cooldown is in place even when the bridge
            // handles construction.
            this.CalcLocalTargetCountCDTime = 0x7d0;
            DelegateBridge bridge = _c__Hotfix_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ownerShip);
            }
        }

        public override void PostInitialize()
        {
            DelegateBridge bridge = __Hotfix_PostInitialize;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.PostInitialize();
                // Properties from LocalPropertiesCount onward are the global ones, and each is
                // checked; a mismatch is only logged and the property stays in the list.
                int start = this.m_confInfo.LocalPropertiesCount;
                while (start < this.m_confInfo.PropertiesList.Count)
                {
                    CommonPropertyInfo info = this.m_confInfo.PropertiesList[start];
                    ConfigDataPropertiesInfo configDataPropertiesInfo = ConfigDataLoader.GetConfigDataPropertiesInfo(info.Id);
                    if ((configDataPropertiesInfo == null) || (configDataPropertiesInfo.Group != 5))
                    {
                        CommonLogHelper.LogImp.ErrorLog(false, "LBTacticalEquipGroupPropertiesProviderByLocalTargetCount.PostInitialze failed, property id = {0} is null or not a FrameCache Property", new object[] { info.Id });
                    }
                    start++;
                }
                // Params are read in interleaved order: count min, its factor, count max, its
                // factor, the below-range factor, the above-range factor, target type, distance.
                if (this.m_confInfo.Params.Count >= 8)
                {
                    this.m_localTargetMin = this.m_confInfo.Params[0].Value;
                    this.m_factor4LocalTargetCountMin = this.m_confInfo.Params[1].Value;
                    this.m_localTargetCountMax = this.m_confInfo.Params[2].Value;
                    this.m_factor4LocalTargetCountMax = this.m_confInfo.Params[3].Value;
                    this.m_factor4LessMinLocalTargetCount = this.m_confInfo.Params[4].Value;
                    this.m_factor4MoreMaxLocalTargetCount = this.m_confInfo.Params[5].Value;
                    this.m_paramTargetType = (TargetType) ((int) this.m_confInfo.Params[6].Value);
                    this.m_paramDistance = (int) this.m_confInfo.Params[7].Value;
                }
                else
                {
                    // Every parameter then stays zero, so min equals max and a count of 0 falls in
                    // range with amount 0, giving factor m_factor4LocalTargetCountMin, which is 0,
                    // and scaling the dependent property to 0.
                    CommonLogHelper.LogImp.ErrorLog(false, "LBTacticalEquipGroupPropertiesProviderByLocalTargetCount.PostInitialze failed, m_confInfo.Params.Count < 8", new object[0]);
                }
            }
        }

        protected override bool GetPropertiesByIdAdd_(PropertiesId propertiesId, out float result, object ctx)
        {
            DelegateBridge bridge = __Hotfix_GetPropertiesByIdAdd_;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2759(this, propertiesId, out result, ctx);
            }
            // Returns false for an id missing from the base class's global dictionary, and result
            // is left as TryGetValue set it.
            if (!this.m_globalPropertiesInfoDict.TryGetValue((int) propertiesId, out result))
            {
                return false;
            }
            // Only the dependent property is scaled; other ids are returned unchanged.
            if (this.IsPropertyCalculateDependOnLocalTargetCount(propertiesId))
            {
                this.CalcPropertiesDependOnLocalTargetCount(ref result);
            }
            return true;
        }

        /// <summary>
        /// Example with min 2, max 6, factors 0.5 and 1.5: a count of 4 gives amount (4-2)/(6-2) =
        /// 0.5 and factor 1.0; a count of 1 gives the below-min factor; a count of 7 gives the
        /// above-max factor.
        /// </summary>
        public override float GetModifyFactor(ILBSpaceTarget target = null)
        {
            DelegateBridge bridge = __Hotfix_GetModifyFactor;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp7(this, target);
            }
            double localCountCount = this.GetLocalTargetCount();
            double factor = 0.0;
            // The below-min case is tested first, so if config puts min above max, counts below
            // min still get the below-min factor.
            if (localCountCount < this.m_localTargetMin)
            {
                factor = this.m_factor4LessMinLocalTargetCount;
                return (float) factor;
            }
            if (localCountCount > this.m_localTargetCountMax)
            {
                factor = this.m_factor4MoreMaxLocalTargetCount;
            }
            else
            {
                // Equal bounds would divide by zero, so amount is forced to 0, which yields the
                // factor at the minimum.
                double amount = (this.m_localTargetCountMax == this.m_localTargetMin) ? 0.0 : ((localCountCount - this.m_localTargetMin) / ((double) (this.m_localTargetCountMax - this.m_localTargetMin)));
                // The lerp is unclamped, but counts reaching this branch lie between min and max,
                // so amount stays within 0 to 1 when min is below max.
                factor = Mathex.LerpUnclamped(this.m_factor4LocalTargetCountMin, this.m_factor4LocalTargetCountMax, amount);
            }
            return (float) factor;
        }

        protected bool IsPropertyCalculateDependOnLocalTargetCount(PropertiesId propertyId)
        {
            DelegateBridge bridge = __Hotfix_IsPropertyCalculateDependOnLocalTargetCount;
            return ((bridge != null) ? bridge.__Gen_Delegate_Imp2760(this, propertyId) : (propertyId == PropertiesId.PropertiesId_SuperWeaponEnergyRecoveryFinalModify_FrameCache));
        }

        protected void CalcPropertiesDependOnLocalTargetCount(ref float propertyValue)
        {
            DelegateBridge bridge = __Hotfix_CalcPropertiesDependOnLocalTargetCount;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp2761(this, ref propertyValue);
            }
            else
            {
                // A negative factor is clamped to 0, so the property can drop to zero but never
                // turn negative: a value of 10 with factor -0.3 becomes 0, and with factor 1.2
                // becomes 12.
                propertyValue *= Math.Max(0f, this.GetModifyFactor(null));
            }
        }

        protected int GetLocalTargetCount()
        {
            DelegateBridge bridge = __Hotfix_GetLocalTargetCount;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp69(this);
            }
            uint currTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            // The cache is still fresh, so no scan is done.
            if (this.m_nextCalcTargetCountTime > currTime)
            {
                return this.m_localTargetCountCache;
            }
            // The next-recount time is moved forward before the scan, so it has already advanced
            // when the early return below happens.
            this.m_nextCalcTargetCountTime = currTime + this.CalcLocalTargetCountCDTime;
            int count = 0;
            HashSet<uint> set = null;
            switch (this.m_paramTargetType)
            {
                case TargetType.Enemy:
                    set = this.m_ownerShip.GetLBIFF().GetEnemyList();
                    break;

                case TargetType.Friend:
                    set = this.m_ownerShip.GetLBIFF().GetFriendList();
                    break;
            }
            // Any TargetType value other than Enemy or Friend leaves the set null; the error is
            // logged and 0 is returned without updating the cache.
            if (set == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "LBTacticalEquipGroupPropertiesProviderByLocalTargetCount::GetLocalTargetCount targetIdList == null, Type: {0}", new object[] { this.m_paramTargetType });
                return count;
            }
            using (HashSet<uint>.Enumerator enumerator = set.GetEnumerator())
            {
                while (true)
                {
                    if (!enumerator.MoveNext())
                    {
                        break;
                    }
                    ILBSpaceTarget target = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(enumerator.Current);
                    // The squared distance is compared with the squared radius: with distance 100
                    // the limit is 10000, so a target 90 away (8100) is counted.
                    if (Vector3D.DistancePow(this.m_ownerShip.GetLocation(), target.GetLocation()) <= (((double) this.m_paramDistance) * this.m_paramDistance))
                    {
                        count++;
                    }
                }
            }
            this.m_localTargetCountCache = count;
            return count;
        }

        /// <summary>
        /// Read-only views of the configured values; each returns its field unless a bridge is set.
        /// </summary>
        public float LocalTargetCountMin
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_LocalTargetCountMin;
                return ((bridge == null) ? this.m_localTargetMin : bridge.__Gen_Delegate_Imp3(this));
            }
        }

        public float LocalTargetCountMax
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_LocalTargetCountMax;
                return ((bridge == null) ? this.m_localTargetCountMax : bridge.__Gen_Delegate_Imp3(this));
            }
        }

        public float Factor4LocalTargetCountMin
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_Factor4LocalTargetCountMin;
                return ((bridge == null) ? this.m_factor4LocalTargetCountMin : bridge.__Gen_Delegate_Imp3(this));
            }
        }

        public float Factor4LocalTargetCountMax
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_Factor4LocalTargetCountMax;
                return ((bridge == null) ? this.m_factor4LocalTargetCountMax : bridge.__Gen_Delegate_Imp3(this));
            }
        }

        public float Factor4LessMinLocalTargetCount
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_Factor4LessMinLocalTargetCount;
                return ((bridge == null) ? this.m_factor4LessMinLocalTargetCount : bridge.__Gen_Delegate_Imp3(this));
            }
        }

        public float Factor4MoreMaxLocalTargetCount
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_Factor4MoreMaxLocalTargetCount;
                return ((bridge == null) ? this.m_factor4MoreMaxLocalTargetCount : bridge.__Gen_Delegate_Imp3(this));
            }
        }

        /// <summary>
        /// Values come from Params[6] cast to int; 0 selects the enemy list and 1 the friend list.
        /// </summary>
        public enum TargetType
        {
            Enemy,
            Friend
        }
    }
}
