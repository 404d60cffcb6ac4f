/*
 * Holds the buffs attached to one owner and acts as an IPropertiesProvider, folding each buff's
 * property contributions into sums, minimums, maximums or products. AttachBuf, DetachBuf and Clear
 * keep three pieces of state in step: the buff list, a per-flag count of buffs carrying each
 * gameplay flag, and a lazily rebuilt property group mask. Each of these invalidates the mask and
 * raises EventOnPropertiesGroupDirty. OnTick first runs the registered tick handlers, then
 * detaches the buffs whose lifetime has ended.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBBuffContainer : IPropertiesProvider
    {
        /// <summary>
        /// Raised with a buff's minimum property group after every attach or detach, so subscribed
        /// calculators know which group changed.
        /// </summary>
        public event Action<int> EventOnPropertiesGroupDirty;
        protected ILBBufOwner m_owner;
        protected List<LBBufBase> m_bufList = new List<LBBufBase>();
        /// <summary>
        /// Scratch list for OnTick, reused between ticks and cleared after each pass.
        /// </summary>
        protected List<LBBufBase> m_bufList2Remove = new List<LBBufBase>();

        /// <summary>
        /// Keyed by each single-bit BufGamePlayFlag value below BufGamePlayFlag_Max, holding how
        /// many listed buffs carry that bit.
        /// </summary>
        protected Dictionary<int, int> m_gamePlayFlagBufCountArray = new Dictionary<int, int>();

        public LBBuffContainer(ILBBufOwner owner)
        {
            m_owner = owner;
            // The keys must exist before any attach, because the count updates read the current
            // entry through the indexer.
            InitGamePlayFlagCache();
        }

        //设置上buff
        public void AttachBuf(LBBufBase buf, ILBBufSource source, uint currTime, uint lifeEndTime = 0, System.Object param = null,
            float bufInstanceParam1 = 0, EquipType sourceEquipType = EquipType.EquipType_Max)
        {
            // The buf is already in the list and counted under its flags when OnAttach runs, and
            // the dirty event follows OnAttach.
            m_bufList.Add(buf);
            UpdateGamePlayFlagCacheOnBufAttach(buf);
            buf.OnAttach(source, m_owner, currTime, lifeEndTime, this, param, bufInstanceParam1, sourceEquipType);
            OnPropertiesGroupDirty(buf.GetPropertiesGroupMin());
        }

        //删除buff
        public bool DetachBuf(LBBufBase buf, bool isLifeEnd, System.Object param = null)
        {
            // Remove returns false for a buf that is not in the list, so detaching twice neither
            // lowers flag counts again nor calls OnDetach again.
            if (m_bufList.Remove(buf))
            {
                UpdateGamePlayFlagCacheOnBufDetach(buf);
                buf.OnDetach(isLifeEnd, param);
                OnPropertiesGroupDirty(buf.GetPropertiesGroupMin());
                return true;
            }
            else
            {
                return false;
            }
        }

        //删除buff
        public bool DetachBufInSpace(UInt64 bufInstanceId, bool isLifeEnd, System.Object param = null)
        {
            foreach (LBBufBase buf in m_bufList)
            {
                if (buf.InstanceId == bufInstanceId)
                {
                    // Returning right after DetachBuf means the foreach never advances over the
                    // list that Remove has just changed.
                    return DetachBuf(buf, isLifeEnd, param);
                }
            }

            return false;
        }

        //删除buff
        public bool DetachBufInSpace(int bufId, bool isLifeEnd, System.Object param = null)
        {
            foreach (LBBufBase buf in m_bufList)
            {
                // Detaches only the first match by config id and skips entries with InstanceId 0,
                // so other instances of the same config stay attached.
                if (buf.ConfId == bufId && buf.InstanceId > 0)
                {
                    return DetachBuf(buf, isLifeEnd, param);
                }
            }

            return false;
        }

        //如果有则返回buf实力，如果不存在则返回null
        public LBBufBase GetBufByInstanceId(UInt64 bufInstanceId)
        {
            foreach (LBBufBase buf in m_bufList)
            {
                if (buf.InstanceId == bufInstanceId)
                {
                    return buf;
                }
            }

            return null;
        }

        //如果有则返回buf实力，如果不存在则返回null
        public LBBufBase GetBufByGroupId(int bufGroupId)
        {
            foreach (LBBufBase buf in m_bufList)
            {
                // Returns the first match in list order, even when several buffs share the group.
                if (buf.GetBufGroupId() == bufGroupId)
                {
                    return buf;
                }
            }

            return null;
        }

        //获取第一个BUFF
        public LBBufBase GetFirstBufByGamePlayFlag(BufGamePlayFlag flag)
        {
            foreach (LBBufBase buf in m_bufList)
            {
                if (buf.TestBufGamePlayFlag(flag))
                {
                    return buf;
                }
            }

            return null;
        }

        public int GetBufCountByGamePlayFlag(BufGamePlayFlag flag)
        {
            // Reads the cached count instead of scanning. The flag must be one of the single-bit
            // keys set up in InitGamePlayFlagCache, otherwise the dictionary indexer throws
            // KeyNotFoundException.
            return m_gamePlayFlagBufCountArray[(int)flag];
        }

        public List<LBBufBase> GetBufList()
        {
            // Returns the internal list itself, not a copy, and adding or removing through it
            // skips the flag counts and the dirty event.
            return m_bufList;
        }

        public void OnTick(uint currTime)
        {
            // Tick handlers run before expiry is checked, so they still see buffs that end on this
            // tick.
            if (EventOnTick != null)
            {
                EventOnTick(currTime);
            }

            foreach (LBBufBase buf in m_bufList)
            {
                // Expired buffs are collected first and detached after the loop, because removing
                // from m_bufList while enumerating it would throw InvalidOperationException.
                if (buf.IsLifeEnd(currTime))
                {
                    m_bufList2Remove.Add(buf);
                }
            }

            foreach (LBBufBase buf in m_bufList2Remove)
            {
                // Detached as a life end, with a boxed true as the param.
                DetachBuf(buf, true, true);
            }
            m_bufList2Remove.Clear();
        }


        public void RegistBufTick(Action<uint> onTick)
        {
            EventOnTick += onTick;
        }

        public void UnregistBufTick(Action<uint> onTick)
        {
            EventOnTick -= onTick;
        }

        /// <summary>
        /// Calls OnDetach with neeSync as its first argument, counts each effect down and raises a
        /// dirty event for its group.
        /// </summary>
        public void Clear(bool neeSync = false)
        {
            // Both lists are emptied before the loop over the copy, so OnDetach runs while the
            // container is already empty and can touch m_bufList without breaking this
            // enumeration.
            var clearedList = new List<LBBufBase>(m_bufList);
            m_bufList.Clear();
            m_bufList2Remove.Clear();

            foreach (LBBufBase buf in clearedList)
            {
                UpdateGamePlayFlagCacheOnBufDetach(buf);
                buf.OnDetach(neeSync, null);
                OnPropertiesGroupDirty(buf.GetPropertiesGroupMin());
            }
        }

        #region PropertiesGroupMask


        //BUFF属性组相应属性是否需要重新计算，用于延迟计算加速
        protected event Action<uint> EventOnTick;
        /// <summary>
        /// Null means stale: the next read rebuilds it, and OnPropertiesGroupDirty resets it to
        /// null.
        /// </summary>
        protected uint? m_propertiesGroupMask = null;




        public bool HasPropertiesGroup(int cacheGroup)
        {
            if (m_propertiesGroupMask == null)
            {
                RecalculatePropertiesGroupMask();
            }
            // Shift binds tighter than &, so this tests one bit. Buffs with group masks 1 and 8
            // give mask 9, so group 3 tests 9 & 8 = 8 and returns true, while group 1 tests 9 & 2
            // = 0 and returns false.
            uint? result = m_propertiesGroupMask & (uint)1 << cacheGroup;
            return result != 0 || result == null;
        }

        public bool HasProperty(int propertiesId)
        {
            foreach (LBBufBase buf in m_bufList)
            {
                if (buf.HasProperty(propertiesId))
                {
                    return true;
                }
            }

            return false;
        }

        //计算整个容器的属性组索引值
        public uint GetPropertiesGroupMask()
        {
            if (m_propertiesGroupMask == null)
            {
                RecalculatePropertiesGroupMask();
            }

            return m_propertiesGroupMask == null ? 0 : m_propertiesGroupMask.Value;
        }

        /// <summary>
        /// 属性获取-整个容器若属性ID中有任何一个有此属性则返回true，否则返回false
        /// </summary>
        public bool GetPropertiesByIdAdd(int propertiesId, out float result, System.Object ctx)
        {
            // Sums every buff that reports the property, so contributions 5 and -2 give 3. When
            // none match, result stays 0 and false is returned.
            bool has = false;
            result = 0.0f;
            foreach (LBBufBase buf in m_bufList)
            {
                float bufValue = 0;
                if (buf.GetPropertiesByIdAdd(propertiesId, out bufValue, ctx))
                {
                    result += bufValue;
                    has = true;
                }
            }
            return has;
        }
        /// <summary>
        /// 属性获取-整个容器若属性ID中有任何一个有此属性则返回true，否则返回false
        /// </summary>
        public bool GetPropertiesByIdMin(int propertiesId, out float result, System.Object ctx)
        {
            bool has = false;
            // Starts at float.MaxValue so the first match always replaces it, and with no match
            // the result is reset to 0 rather than left at MaxValue.
            result = float.MaxValue;
            foreach (LBBufBase buf in m_bufList)
            {
                float bufValue = 0;
                if (buf.GetPropertiesByIdMin(propertiesId, out bufValue, ctx))
                {
                    result = Math.Min(result, bufValue);
                    has = true;
                }
            }

            result = has ? result : 0;
            return has;
        }

        /// <summary>
        /// 属性获取-整个容器若属性ID中有任何一个有此属性则返回true，否则返回false
        /// </summary>
        public bool GetPropertiesByIdMax(int propertiesId, out float result, System.Object ctx)
        {
            bool has = false;
            // Starts at float.MinValue; each effect is read through GetPropertiesByIdMax with the
            // given context, and with no match the result becomes 0.
            result = float.MinValue;
            foreach (LBBufBase buf in m_bufList)
            {
                float bufValue = 0;
                if (buf.GetPropertiesByIdMax(propertiesId, out bufValue, ctx))
                {
                    result = Math.Max(result, bufValue);
                    has = true;
                }
            }

            result = has ? result : 0;
            return has;
        }

        /// <summary>
        /// 属性获取-整个容器若属性ID中有任何一个有此属性则返回true，否则返回false
        /// </summary>
        public bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, System.Object ctx)
        {
            bool has = false;
            // The product starts at 1 and stays 1 when nothing matches, unlike Min and Max, which
            // fall back to 0. Factors 1.2 and 1.5 give 1.8.
            result = 1;
            foreach (LBBufBase buf in m_bufList)
            {
                float bufValue = 0;
                if (buf.GetPropertiesByIdOneAddMulti(propertiesId, out bufValue, ctx))
                {
                    result *= bufValue;
                    has = true;
                }
            }

            return has;
        }

        /// <summary>
        /// Subscribes to the container's property-group dirty notice; the same subscription the
        /// IPropertiesProvider interface gives a calculator.
        /// </summary>
        public void RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            this.EventOnPropertiesGroupDirty += action;
        }

        public void UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            this.EventOnPropertiesGroupDirty -= action;
        }

        /// <summary>
        /// The explicit interface members use the same event as the public methods, so a handler
        /// registered through either path can be removed through either.
        /// </summary>
        void IPropertiesProvider.RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            this.EventOnPropertiesGroupDirty += action;
        }

        void IPropertiesProvider.UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            this.EventOnPropertiesGroupDirty -= action;
        }

        //属性获取-整个容器若属性ID中有任何一个有此属性则返回true，否则返回false
        public bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, System.Object ctx)
        {
            bool has = false;
            // Same product rule as the add variant: it starts at 1, and each matching buff's
            // factor multiplies in.
            result = 1;
            foreach (LBBufBase buf in m_bufList)
            {
                float bufValue = 0;
                if (buf.GetPropertiesByIdOneSubMulti(propertiesId, out bufValue, ctx))
                {
                    result *= bufValue;
                    has = true;
                }
            }

            return has;
        }

        void OnPropertiesGroupDirty(int group)
        {
            // Clearing the cached mask before notifying means a handler that calls
            // HasPropertiesGroup or GetPropertiesGroupMask gets a mask rebuilt from the current
            // list.
            this.m_propertiesGroupMask = null;
            if (this.EventOnPropertiesGroupDirty != null)
            {
                this.EventOnPropertiesGroupDirty(group);
            }
        }

        //计算整个容器的属性组索引值
        void RecalculatePropertiesGroupMask()
        {
            // Rebuilt as the OR of every buff's mask, and an empty list gives 0.
            m_propertiesGroupMask = 0;
            foreach (var bufItem in m_bufList)
            {
                m_propertiesGroupMask = m_propertiesGroupMask | bufItem.GetPropertiesGroupMask();
            }
        }

        #endregion

        private void UpdateGamePlayFlagCacheOnBufAttach(LBBufBase buf)
        {
            // i walks 1, 2, 4 and so on, up to but not including BufGamePlayFlag_Max, so a buff
            // carrying several flag bits raises each matching count by one.
            for (int i = 1; i < (int)BufGamePlayFlag.BufGamePlayFlag_Max; i <<= 1)
            {
                if (buf.TestBufGamePlayFlag((BufGamePlayFlag)i))
                {
                    var oldCount = m_gamePlayFlagBufCountArray[i];
                    m_gamePlayFlagBufCountArray[i] = ++oldCount;
                }
            }
        }

        private void UpdateGamePlayFlagCacheOnBufDetach(LBBufBase buf)
        {
            // Mirrors the attach update bit for bit. DetachBuf and Clear call it only for buffs
            // that were in the list.
            for (int i = 1; i < (int)BufGamePlayFlag.BufGamePlayFlag_Max; i <<= 1)
            {
                if (buf.TestBufGamePlayFlag((BufGamePlayFlag)i))
                {
                    var oldCount = m_gamePlayFlagBufCountArray[i];
                    m_gamePlayFlagBufCountArray[i] = --oldCount;
                }
            }
        }

        private void InitGamePlayFlagCache()
        {
            for (int i = 1; i < (int)BufGamePlayFlag.BufGamePlayFlag_Max; i <<= 1)
            {
                // Sets every single-bit key to 0, which the later attach and detach updates rely
                // on.
                m_gamePlayFlagBufCountArray[i] = 0;
            }
        }
    }
}
