/*
 * Holds a ship's buffs and answers queries about them. Initialize binds the owner's data
 * container, fire control and scene, creates the buff container for an owner that a subclass
 * supplies, and sets up eight fight-buff lists split by fight type and by gain or loss. Most
 * lookups scan the buff container and return the first match, while the shield and per-type
 * queries read the fight-buff lists, which are created here and not filled by anything in this
 * class. The explicit IPropertiesProvider members forward every properties request to the buff
 * container. Events let subclasses notify listeners when a buff or debuff is attached.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LogicBlockShipCompBufContainerBase : IPropertiesProvider
    {
        /// <summary>
        /// Number of fight-buff types. The fight lists hold twice this many, with gains at indices
        /// 0–3 and losses at 4–7.
        /// </summary>
        public const int ShipFightBufTypeCount = 4;
        protected LogicBlockShipCompBufContainerBase()
        {
            // Only the outer list is made here; Initialize appends the eight inner lists. Calling
            // Initialize twice would leave sixteen lists, with indices 0–7 still pointing at the
            // first set.
            m_shipFightBufList = new List<List<LBShipFightBuf>>();
            m_shipStaticBufList = new List<LBBufBase>();
        }

        /// <summary>
        /// Must run before any lookup, because the buff container is only created here and every
        /// query goes through it or through the fight lists added below. The initial buff lists are
        /// stored by reference, not copied, and null defaults are stored as null.
        /// </summary>
        public virtual bool Initialize(ILBInSpaceShip ownerShip, List<int> staticBufList = null, List<object> dynamicBufList = null)
        {
            m_ownerShip = ownerShip;
            m_shipDC = m_ownerShip.GetShipDataContainer();
            m_lbFireControll = m_ownerShip.GetLBFireControll();
            m_lbScene = m_ownerShip.GetLBScene();

            // Calls the abstract GetBufOwner, so a subclass override runs here and must not rely
            // on fields the subclass sets only after this base call.
            m_bufContainer = new LBBuffContainer(GetBufOwner());
            m_initStaticBufList = staticBufList;
            m_initDynamicBufList = dynamicBufList;
            // 8种buf列表(4种buf类型，增益减益两种)
            for (int i = 0; i < ShipFightBufTypeCount * 2; i++)
            {
                m_shipFightBufList.Add(new List<LBShipFightBuf>());
            }
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        //--------------------------------------------------------
        public ILBInSpaceShip GetOwnerShip()
        {
            return m_ownerShip;
        }

        //--------------------------------------------------------
        public LBBufBase GetFirstBufByBufType(EllaLio.ConfigData.BufType bufType)
        {
            // Returns the first match in the container's list order, or null when nothing matches
            // or the list is empty. GetFirstBufByBufConfId below works the same way using the
            // config id.
            foreach (var buf in m_bufContainer.GetBufList())
            {
                if (buf.GetBufType() == bufType)
                {
                    return buf;
                }
            }

            return null;
        }

        //--------------------------------------------------------
        public LBBufBase GetFirstBufByBufConfId(int confId)
        {
            foreach (var buf in m_bufContainer.GetBufList())
            {
                if (buf.ConfId == confId)
                {
                    return buf;
                }
            }
            return null;
        }

        //--------------------------------------------------------
        public bool CheckFightBufById(int bufId)
        {
            // Considers only LBShipFightBuf entries, through GetAllFightBufList, while
            // CheckBufById below tests every buff in the container.
            foreach (var shipFightBuf in GetAllFightBufList())
            {
                if (shipFightBuf.ConfId == bufId)
                {
                    return true;
                }
            }
            return false;
        }

        //--------------------------------------------------------
        public bool CheckBufById(int bufId)
        {
            foreach (var shipFightBuf in m_bufContainer.GetBufList())
            {
                if (shipFightBuf.ConfId == bufId)
                {
                    return true;
                }
            }
            return false;
        }

        //--------------------------------------------------------
        public virtual void AttachBufDirectly(LBBufBase buf)
        {
            // Attaches with no source and stamps the current time taken from the owner's space
            // context.
            m_bufContainer.AttachBuf(buf, null, m_ownerShip.GetSpaceCtx().GetCurrTime());
        }

        //--------------------------------------------------------
        public virtual void DetachBufDirectly(int bufId)
        {
            m_bufContainer.DetachBufInSpace(bufId, false);
        }

        //--------------------------------------------------------
        public List<LBShipFightBuf> GetFightBufList(ShipFightBufType fightBufType, bool isEnhance)
        {
            int index = GetIndexByFightBufType(fightBufType, isEnhance);
            return m_shipFightBufList[index];
        }

        protected int GetIndexByFightBufType(ShipFightBufType fightBufType, bool isEnhance)
        {
            // Maps type and polarity to a list index, assuming type values start at 1. A type
            // value of 2 gives index 1 when isEnhance is true and 1 + 4 = 5 when it is false. A
            // value of 0 or above 4 falls outside the eight lists, and the indexer in
            // GetFightBufList throws.
            return ((int)fightBufType - 1) + ((isEnhance) ? 0 : ShipFightBufTypeCount);
        }
        public IEnumerable<LBShipFightBuf> GetAllFightBufList()
        {
            // A lazy iterator that yields only the LBShipFightBuf entries and filters the
            // container's list again on every enumeration.
            foreach (LBBufBase buf in m_bufContainer.GetBufList())
            {
                if (buf is LBShipFightBuf targetBuf)
                {
                    yield return targetBuf;
                }
            }
        }

        public IEnumerable<LBBufBase> GetAllStaticBufList()
        {
            // Returns the internal list itself, typed as IEnumerable, so callers see later changes
            // to it.
            return m_shipStaticBufList;
        }

        public IEnumerable<LBBufBase> GetAllNeedSyncBufList()
        {
            foreach (LBBufBase buf in m_bufContainer.GetBufList())
            {
                if (buf is LBBufBase fightBuf)
                {
                    yield return fightBuf;
                }
            }
        }

        //--------------------------------------------------------
        public LBShipFightBuf GetFirstFightBufByType(ShipFightBufType fightBufType, bool isEnhance, BufType bufType)
        {
            var fightBufList = GetFightBufList(fightBufType, isEnhance);
            foreach (var buf in fightBufList)
            {
                if (buf.GetBufType() == bufType)
                {
                    return buf;
                }
            }
            return null;
        }

        //--------------------------------------------------------
        public LBBufBase GetFirstBuffByGamePlayFlag(BufGamePlayFlag flag)
        {
            return m_bufContainer.GetFirstBufByGamePlayFlag(flag);
        }

        //--------------------------------------------------------
        public LBBufBase GetBufByInstanceId(ulong instanceId)
        {
            return m_bufContainer.GetBufByInstanceId(instanceId);
        }

        //--------------------------------------------------------
        public LBBufBase GetBufByGroupId(int bufGroupId)
        {
            return m_bufContainer.GetBufByGroupId(bufGroupId);
        }

        public bool TestGamePlayFlag(BufGamePlayFlag flag)
        {
            // True when at least one attached buff carries the flag. The flagship teleport check
            // uses this to block teleporting.
            return m_bufContainer.GetBufCountByGamePlayFlag(flag) > 0;
        }

        public float GetShieldExValueByConfigId(int bufConfId = 0)
        {
            // Reads only the defense gain list, so shield buffs held in other lists are not
            // counted.
            List<LBShipFightBuf> shieldExList = GetFightBufList(ShipFightBufType.ShipFightBufType_Defense, true);
            float result = 0.0f;
            foreach (var curBuff in shieldExList)
            {
                if (curBuff.GetBufType() != BufType.BufType_ShieldEx)
                {
                    continue;
                }
                // Only the buff whose config id equals bufConfId counts, and the loop stops at the
                // first one found. With the default 0, only a buff with config id 0 matches; when
                // nothing matches, the result is 0.
                if (bufConfId != curBuff.ConfId)
                {
                    continue;
                }
                LBBufShieldEx curBuffEx = curBuff as LBBufShieldEx;
                result += curBuffEx.GetValueLeft();
                break;
            }
            return result;
        }

        public float GetAllShieldExValue()
        {
            List<LBShipFightBuf> shieldExList = GetFightBufList(ShipFightBufType.ShipFightBufType_Defense, true);
            float result = 0.0f;
            foreach (var curBuff in shieldExList)
            {
                if (curBuff.GetBufType() != BufType.BufType_ShieldEx)
                {
                    continue;
                }
                LBBufShieldEx curBuffEx = curBuff as LBBufShieldEx;
                // Sums the remaining value over every shield buff in the list; GetSheildExMaxValue
                // below sums their totals the same way. For example, shields with 30 of 50 and 10
                // of 20 left give 40 here and 70 there.
                result += curBuffEx.GetValueLeft();
            }
            return result;
        }

        public float GetSheildExMaxValue()
        {
            List<LBShipFightBuf> shieldExList = GetFightBufList(ShipFightBufType.ShipFightBufType_Defense, true);
            float result = 0.0f;
            foreach (var curBuff in shieldExList)
            {
                if (curBuff.GetBufType() != BufType.BufType_ShieldEx)
                {
                    continue;
                }
                LBBufShieldEx curBuffEx = curBuff as LBBufShieldEx;
                result += curBuffEx.GetValueTotal();
            }
            return result;
        }

        public bool IsJumpingDisturbBuf(LBBufBase buf)
        {
            // A buff counts only if it modifies properties and its configured property list
            // contains id 224. Any other buff type returns false at once, without reading its
            // config.
            if (buf.GetBufType() != BufType.BufType_PropertiesModify)
            {
                return false;
            }
            ConfigDataBufInfo confInfo = buf.GetConfInfo();
            List<CommonPropertyInfo> propertiesGroup = confInfo.PropertiesList;
            foreach (CommonPropertyInfo propertiesInfo in propertiesGroup)
            {
                if (propertiesInfo.Id == 224)
                {
                    return true;
                }
            }
            return false;
        }

        protected void FireEventOnAttachDebufByTarget(ILBSpaceTarget bufSrc)
        {
            // The null check avoids invoking an event that has no subscribers, which would throw.
            if (EventOnAttachDebufByTarget != null)
            {
                EventOnAttachDebufByTarget(bufSrc);
            }
        }

        protected virtual void FireEventOnAttachBuf(LBBufBase buf)
        {
            if (EventOnAttachBuf != null)
            {
                EventOnAttachBuf(buf);
            }
        }

        /// <summary>
        /// Supplies the owner that the buff container is built with; it is called from Initialize.
        /// </summary>
        protected abstract ILBBufOwner GetBufOwner();

        protected ILBInSpaceShip m_ownerShip;
        protected IShipDataContainer m_shipDC;

        protected List<int> m_initStaticBufList;
        protected List<object> m_initDynamicBufList;

        protected LogicBlockShipCompFireControllBase m_lbFireControll;
        protected LogicBlockShipCompSceneBase m_lbScene;
        protected LBBuffContainer m_bufContainer;

        /// <summary>
        /// Eight inner lists, indexed through GetIndexByFightBufType.
        /// </summary>
        protected List<List<LBShipFightBuf>> m_shipFightBufList;
        protected List<LBBufBase> m_shipStaticBufList;

        public event Action<LBBufBase> EventOnAttachBuf;
        public event Action<ILBSpaceTarget> EventOnAttachDebufByTarget;

        /// <summary>
        /// This member and the IPropertiesProvider members below forward straight to the buff
        /// container, so they can only be used after Initialize has created it.
        /// </summary>
        bool IPropertiesProvider.HasPropertiesGroup(int cacheGroup)
        {
            return m_bufContainer.HasPropertiesGroup(cacheGroup);
        }

        bool IPropertiesProvider.HasProperty(int propertiesId)
        {
            return m_bufContainer.HasProperty(propertiesId);
        }

        uint IPropertiesProvider.GetPropertiesGroupMask()
        {
            return m_bufContainer.GetPropertiesGroupMask();
        }

        bool IPropertiesProvider.GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            return m_bufContainer.GetPropertiesByIdAdd(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            return m_bufContainer.GetPropertiesByIdMin(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            return m_bufContainer.GetPropertiesByIdMax(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            return m_bufContainer.GetPropertiesByIdOneAddMulti(propertiesId, out result, ctx);
        }

        bool IPropertiesProvider.GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            return m_bufContainer.GetPropertiesByIdOneSubMulti(propertiesId, out result, ctx);
        }

        void IPropertiesProvider.RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            // Handlers are added directly to the container's event, so unregistering needs an
            // equal delegate.
            m_bufContainer.EventOnPropertiesGroupDirty += action;
        }

        void IPropertiesProvider.UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            m_bufContainer.EventOnPropertiesGroupDirty -= action;
        }
    }
}
