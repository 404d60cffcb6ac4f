/*
 * Keeps the client-side list of display-only buffs that a ship's tactical equipment produces, and
 * answers whether any such buff is currently in effect. Initialize subscribes to events on the
 * equipment group, and those handlers create or remove EquipEffectVirtualBufInfo entries through
 * AttachFakeBuf and DetachFakeBuf. Each entry is stored twice: once in a set of all buffs and once
 * in one of eight lists keyed by buff type and by enhance or weaken. The two collections must
 * change together, and listeners hear of each change through the attach and detach actions.
 * EquipEffectVirtualBufInfo wraps the config entry and caches a factor that is recomputed at most
 * every 500 ms of server time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ConfigData;
using UnityEngine.UI;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockShipCompInSpaceEquipEffectVirtualBufContainerClient
    {
        /// <summary>
        /// Raised after a new buff has been added to both the set and its type list.
        /// </summary>
        public Action<EquipEffectVirtualBufInfo> EventOnFakeBufAttach;
        /// <summary>
        /// Raised only when a buff that was present has been removed from both collections.
        /// </summary>
        public Action<EquipEffectVirtualBufInfo> EventOnFakeBufDetach;
        /// <summary>
        /// Scratch list for OnInvisiableEnd, which collects buffs here before detaching them; it is
        /// cleared after each use.
        /// </summary>
        protected List<EquipEffectVirtualBufInfo> m_removeList = new List<EquipEffectVirtualBufInfo>();
        /// <summary>
        /// Every buff that is currently attached, whatever its type.
        /// </summary>
        protected HashSet<EquipEffectVirtualBufInfo> m_fakeViewBufList = new HashSet<EquipEffectVirtualBufInfo>();
        private const int ShipFightBufTypeCount = 4;
        /// <summary>
        /// Holds eight lists for the four buff types. Slots 0 to 3 hold enhancing buffs and slots 4
        /// to 7 hold the others, so the lookups stay valid only for type values 1 to 4.
        /// </summary>
        protected List<EquipEffectVirtualBufInfo>[] m_bufType2ListArray = new List<EquipEffectVirtualBufInfo>[ShipFightBufTypeCount * 2];
        protected ILBInSpaceShip m_ownerShip = null;
        /// <summary>
        /// Must run before any other call, because it creates the eight type lists. It returns true
        /// when the ship has a weapon equip, even if that equip has no tactical group to subscribe
        /// to.
        /// </summary>
        public bool Initialize(ILBInSpaceShip onwerShip)
        {
            m_ownerShip = onwerShip;
            for (int i = 0; i < m_bufType2ListArray.Length; i++)
            {
                m_bufType2ListArray[i] = new List<EquipEffectVirtualBufInfo>();
            }
            var spaceWeapon = m_ownerShip.GetLBInSpaceWeaponEquip();
            if (null != spaceWeapon)
            {
                var equip = spaceWeapon.GetTacticalEquipGroup();
                if (null != equip)
                {
                    // Only the dynamic-property provider types and the keep-invisible type get
                    // handlers; any other function type never produces a buff here.
                    switch (equip.GetEquipFunctionType())
                    {
                        case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetDitance:
                        case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfEnergy:
                        case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalExBySelfSpeed:
                        case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfShield:
                        case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverload:
                        case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverPercent:
                        case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByLocalTargetCount:
                        case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetSpeed:
                            var dynamicProvider = equip as LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase;
                            dynamicProvider.EventOnTacticalEquipGlobalDynamicPropertiesProviderActivate += OnDynamicPropProviderActive;
                            break;
                        case TacticalEquipFunctionType.TacticalEquipFunctionType_KeepingInvisibleForWeaponLaunch:
                            var keepingInvisibleForWeaponLaunch = equip as LBTacticalEquipGroupKeepingInvisibleForWeaponLaunchClient;
                            keepingInvisibleForWeaponLaunch.EventEnterInvisiable += OnInvisiableStart;
                            keepingInvisibleForWeaponLaunch.EventExitInvisiable += OnInvisiableEnd;
                            break;
                        default:
                            break;
                    }
                }
                return true;
            }
            return false;
        }
        public HashSet<EquipEffectVirtualBufInfo> GetEquipEffectVirtualBufList()
        {
            return m_fakeViewBufList;
        }
        /// <summary>
        /// A buff that is not Forever counts as soon as it is found. A Forever buff counts only
        /// when the target passes IsTargetValied and its current factor is nonzero, so such buffs
        /// need a space context before this call.
        /// </summary>
        public bool IsAnyEquipEffectVirtualBufExist(ILBSpaceTarget target)
        {
            foreach (var item in m_fakeViewBufList)
            {
                if (item.LifeType == FakeViewBufLifeType.Forever)
                {
                    if (IsTargetValied(item, target))
                    {
                        if (item.GetFactor(target) != 0)
                        {
                            return true;
                        }
                    }
                    
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        public bool IsExsitVirtualBufForType(ShipFightBufType type, bool isEnhance, ILBSpaceTarget target)
        {
            // Uses the same slot mapping as AttachFakeBuf, e.g. type 2 enhancing gives slot 1 and
            // type 2 weakening gives slot 5.
            var index = isEnhance
                ? (int)type - 1 :
                (int)type - 1 + ShipFightBufTypeCount;
            var bufList = m_bufType2ListArray[index];
            if (bufList.Count == 0)
            {
                return false;
            }
            // Same test as IsAnyEquipEffectVirtualBufExist, but limited to one slot.
            foreach (var item in bufList)
            {
                if (item.LifeType == FakeViewBufLifeType.Forever)
                {
                    if (IsTargetValied(item, target))
                    {
                        if (item.GetFactor(target) != 0)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Only the target-distance function type checks the target, and a friendly target makes it
        /// invalid. A null target, and every other function type, counts as valid.
        /// </summary>
        public bool IsTargetValied(EquipEffectVirtualBufInfo bufInfo, ILBSpaceTarget target)
        {
            var funType = bufInfo.FunctionType;
            switch (funType)
            {
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetDitance:
                    if (null != target)
                    {
                        if (m_ownerShip.GetLBIFF().GetIFFStateForTarget(target) != IFFState.Friend)
                        {
                            return true;
                        }
                        return false;
                    }
                    return true;
                default:
                    return true;
            }
        }
        protected void OnDynamicPropProviderActive(LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equip)
        {
            if (null == equip)
            {
                return;
            }
            // Unsubscribes before attaching, so each activation subscription yields one buff at
            // most.
            equip.EventOnTacticalEquipGlobalDynamicPropertiesProviderActivate -= OnDynamicPropProviderActive;

            var fakeBufInfoId = equip.GetConfInfo().FakeBufInfoId;
            // A FakeBufInfoId of zero means the equip has no buff to show.
            if (fakeBufInfoId != 0)
            {
                var fakeBufConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipEffectVirtualBufInfo(fakeBufInfoId);
                if (null != fakeBufConfig)
                {
                    // The factor is supplied live by the equip, and the space context lets
                    // GetFactor read server time for its cache.
                    var bufInfo = AttachFakeBuf(fakeBufConfig, FakeViewBufLifeType.Forever, equip.GetConfInfo().FunctionType, true);
                    bufInfo.SetFactorFunc(equip.GetModifyFactor);
                    bufInfo.SetSpaceCtx(m_ownerShip.GetSpaceCtx());
                }
            }
        }

        /// <summary>
        /// Attaches a LeaveInvisible buff with no factor function or space context. The existence
        /// checks return true for it before GetFactor is reached.
        /// </summary>
        protected void OnInvisiableStart(LBTacticalEquipGroupBase equip)
        {
            var fakeBufInfoId = equip.GetConfInfo().FakeBufInfoId;
            if (fakeBufInfoId != 0)
            {
                var fakeBufConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipEffectVirtualBufInfo(fakeBufInfoId);
                if (null != fakeBufConfig)
                {
                    var bufInfo = AttachFakeBuf(fakeBufConfig, FakeViewBufLifeType.LeaveInvisible, equip.GetConfInfo().FunctionType);
                }
            }
        }
        /// <summary>
        /// Removes every LeaveInvisible buff. They are collected first because removing from the
        /// set while iterating it makes HashSet enumeration throw.
        /// </summary>
        protected void OnInvisiableEnd(LBTacticalEquipGroupBase equip)
        {
            foreach (var item in this.m_fakeViewBufList)
            {
                if (item.LifeType == FakeViewBufLifeType.LeaveInvisible)
                {
                    m_removeList.Add(item);
                }
            }
            foreach (var item in m_removeList)
            {
                this.DetachFakeBuf(item);
            }
            m_removeList.Clear();
        }
        /// <summary>
        /// Creates a new entry each call, adds it to the set and to its type slot, then raises the
        /// attach event.
        /// </summary>
        protected EquipEffectVirtualBufInfo AttachFakeBuf(ConfigDataEquipEffectVirtualBufInfo configInfo, FakeViewBufLifeType type, TacticalEquipFunctionType functionType, bool isEasyChange = false)
        {
            var info = new EquipEffectVirtualBufInfo(configInfo, type, functionType, isEasyChange);
            this.m_fakeViewBufList.Add(info);
            var index = info.IsEnhance()
                ? (int)info.GetBufType() - 1 :
                (int)info.GetBufType() - 1 + ShipFightBufTypeCount;
            var bufList = m_bufType2ListArray[index];
            m_bufType2ListArray[index].Add(info);
            if (EventOnFakeBufAttach != null)
            {
                EventOnFakeBufAttach(info);
            }
            return info;
        }

        /// <summary>
        /// Maps a function type to the life type used in Initialize's grouping: providers are
        /// Forever, keep-invisible is LeaveInvisible, and all others are Invalid.
        /// </summary>
        protected FakeViewBufLifeType GetFakeBufLifeType(TacticalEquipFunctionType type)
        {
            switch (type)
            {
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetDitance:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfEnergy:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalExBySelfSpeed:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfShield:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverload:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverPercent:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByLocalTargetCount:
                case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetSpeed:
                    return FakeViewBufLifeType.Forever;
                case TacticalEquipFunctionType.TacticalEquipFunctionType_KeepingInvisibleForWeaponLaunch:
                    return FakeViewBufLifeType.LeaveInvisible;
                default:
                    return FakeViewBufLifeType.Invalid;
            }
        }
        /// <summary>
        /// Does nothing for a buff that is not in the set, so a repeated detach raises no second
        /// event.
        /// </summary>
        protected void DetachFakeBuf(EquipEffectVirtualBufInfo fakeBufInfo)
        {
            if (m_fakeViewBufList.Contains(fakeBufInfo))
            {
                m_fakeViewBufList.Remove(fakeBufInfo);

                // The slot must match the one AttachFakeBuf used, or the type list would keep a
                // stale entry.
                var index = fakeBufInfo.IsEnhance()
                    ? (int)fakeBufInfo.GetBufType() - 1 :
                    (int)fakeBufInfo.GetBufType() - 1 + ShipFightBufTypeCount;
                var bufList = m_bufType2ListArray[index];
                m_bufType2ListArray[index].Remove(fakeBufInfo);

                if (EventOnFakeBufDetach != null)
                {
                    EventOnFakeBufDetach(fakeBufInfo);
                }

            }
        }
    }
    /// <summary>
    /// Holds one displayed buff. Name, description, enhance flag and type come from config; life
    /// type, function type and the factor source come from runtime.
    /// </summary>
    public class EquipEffectVirtualBufInfo
    {
        protected bool m_isEasyChange;
        protected FakeViewBufLifeType m_lifeType;
        protected TacticalEquipFunctionType m_functionType;
        protected Func<ILBSpaceTarget, float> FactorGetFun;
        protected float m_factor;
        /// <summary>
        /// Starts at MinValue, so the first GetFactor call with a function set always computes.
        /// </summary>
        protected DateTime m_nextCalcTime = DateTime.MinValue;
        protected ILBSpaceContext m_spaceContext;
        protected ConfigDataEquipEffectVirtualBufInfo m_configInfo;
        public EquipEffectVirtualBufInfo(ConfigDataEquipEffectVirtualBufInfo configInfo, FakeViewBufLifeType type, TacticalEquipFunctionType tacticalEquiptype, bool isEasyChange = false)
        {
            m_configInfo = configInfo;
            m_lifeType = type;
            m_isEasyChange = isEasyChange;
            m_functionType = tacticalEquiptype;
        }
        public string GetNameStrKey()
        {
            return m_configInfo.BufNameStrKey;
        }
        public string GetDescStrKey()
        {
            return m_configInfo.BufDescStrKey;
        }
        public bool IsEnhance()
        {
            return m_configInfo.IsEnhance;
        }
        public List<ParamInfo> GetDescParams()
        {
            return m_configInfo.BufDescParams;
        }
        public ShipFightBufType GetBufType()
        {
            return m_configInfo.BufType;
        }
        /// <summary>
        /// Recomputes when forced, or when the cache time has passed and a function exists, then
        /// holds that value for 500 ms. For example, a value computed at time T is returned
        /// unchanged until T+500 ms, even for a different target. m_spaceContext must be set before
        /// calling.
        /// </summary>
        public float GetFactor(ILBSpaceTarget target = null, bool isNeedReCalc = false)
        {
            if (isNeedReCalc || (m_nextCalcTime < m_spaceContext.GetCurrServerTime() && FactorGetFun != null))
            {
                m_factor = FactorGetFun(target);
                m_nextCalcTime = m_spaceContext.GetCurrServerTime().AddMilliseconds(500);
            }
            return m_factor;
        }
        public void SetFactorFunc(Func<ILBSpaceTarget, float> action)
        {
            FactorGetFun = action;
        }
        public void SetSpaceCtx(ILBSpaceContext spaceContext)
        {
            m_spaceContext = spaceContext;
        }
        public bool IsEasyChange
        {
            get
            {
                return m_isEasyChange;
            }
        }
        public FakeViewBufLifeType LifeType
        {
            get
            {
                return m_lifeType;
            }
        }

        public TacticalEquipFunctionType FunctionType => m_functionType;
    }
}
