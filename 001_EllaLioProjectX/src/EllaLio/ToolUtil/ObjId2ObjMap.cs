/*
 * Maps uint ids to objects in one of two storage modes chosen once in the constructor: fixed
 * arrays indexed by MapObjInstanceIdFactory.GetIdIndex(id), or a dictionary keyed by the full id.
 * Each public operation (register, unregister, lookup, iteration, search) checks the mode flag and
 * forwards to its Normal or SaveMemory variant, so both variants of an operation must be kept in
 * step. Lookups and iterations cast with as T, so objects of another type are skipped as if
 * absent. In both modes removal sets an entry to null instead of shrinking storage.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ToolUtil
{
    [Serializable]
    public class ObjId2ObjMap
    {
        private int m_countMax;
        /// <summary>
        /// Fixed for the instance's lifetime; it picks which storage is allocated, and the other
        /// mode's fields stay null.
        /// </summary>
        private bool m_isSaveMemory;

        private object[] m_objTable;
        /// <summary>
        /// Holds the full id stored in each slot, so an id that maps to the same index but differs
        /// in value is rejected; 0 marks a cleared slot.
        /// </summary>
        private uint[] m_idTable;

        private Dictionary<uint, object> m_objDict;

        /// <summary>
        /// Highest slot index ever filled; it only grows, so iteration keeps scanning up to it
        /// after entries are removed. Example: register an id at index 5, unregister it, and loops
        /// still visit slots 0 to 5, finding nulls.
        /// </summary>
        private uint m_reachedIndexMax;

        public ObjId2ObjMap(int countMax, bool saveMemory = false)
        {
            // countMax bounds array mode only; dictionary mode has no size limit.
            m_countMax = countMax;
            m_isSaveMemory = saveMemory;
            if (saveMemory)
            {
                m_objDict = new Dictionary<uint, object>();
            }
            else
            {
                m_objTable = new object[m_countMax];
                m_idTable = new uint[m_countMax];
            }
        }

        public bool Register(uint id, object obj)
        {
            if (m_isSaveMemory)
            {
                return RegisterSaveMemory(id, obj);
            }
            else
            {
                return RegisterNormal(id, obj);
            }
        }

        private bool RegisterNormal(uint id, object obj)
        {
            uint index = MapObjInstanceIdFactory.GetIdIndex(id);
            if (index >= m_countMax)
            {
                return false;
            }
            // A filled slot refuses the new object even when the old one has a different id, so
            // the caller must unregister first.
            if (m_objTable[index] != null)
            {
                return false;
            }
            m_objTable[index] = obj;
            m_idTable[index] = id;
            if (m_reachedIndexMax < index)
            {
                m_reachedIndexMax = index;
            }
            return true;
        }

        private bool RegisterSaveMemory(uint id, object obj)
        {
            object objOld;
            m_objDict.TryGetValue(id, out objOld);
            // A key that maps to null counts as free, which lets an id cleared by
            // UnregisterSaveMemory be registered again.
            if (objOld != null)
            {
                return false;
            }
            m_objDict[id] = obj;
            return true;
        }

        public bool Unregister(uint id)
        {
            if (m_isSaveMemory)
            {
                return UnregisterSaveMemory(id);
            }
            else
            {
                return UnregisterNormal(id);
            }
        }

        private bool UnregisterNormal(uint id)
        {
            uint index = MapObjInstanceIdFactory.GetIdIndex(id);
            if (index >= m_countMax)
            {
                return false;
            }
            // Only the exact stored id can clear a slot; an id sharing the index but not the value
            // leaves it alone and returns false.
            if (m_idTable[index] != id)
            {
                return false;
            }
            m_objTable[index] = null;
            m_idTable[index] = 0;
            return true;
        }

        private bool UnregisterSaveMemory(uint id)
        {
            if (!m_objDict.ContainsKey(id))
            {
                return false;
            }
            // The key stays with a null value, so the dictionary never shrinks; lookup and
            // iteration treat null as absent.
            m_objDict[id] = null;
            return true;
        }

        public T GetObjectById<T>(uint id) where T : class
        {
            if (m_isSaveMemory)
            {
                return GetObjectByIdNormalSaveMemory<T>(id);
            }
            else
            {
                return GetObjectByIdNormal<T>(id);
            }
        }

        private T GetObjectByIdNormal<T>(uint id) where T : class
        {
            uint index = MapObjInstanceIdFactory.GetIdIndex(id);
            if (index >= m_countMax)
            {
                return null;
            }
            if (m_idTable[index] != id)
            {
                return null;
            }
            // as T yields null when the stored object is of another type, the same result as an
            // unknown id.
            return m_objTable[index] as T;
        }

        private T GetObjectByIdNormalSaveMemory<T>(uint id) where T : class
        {
            object objRet;
            m_objDict.TryGetValue(id, out objRet);
            return objRet as T;
        }

        /// <summary>
        /// Calls action for each stored object that is a T, in slot order in array mode and in the
        /// dictionary's enumeration order otherwise.
        /// </summary>
        public void Foreach<T>(Action<T> action) where T : class
        {
            if (m_isSaveMemory)
            {
                ForeachSaveMemory(action);
            }
            else
            {
                ForeachNormal(action);
            }
        }

        private void ForeachNormal<T>(Action<T> action) where T : class
        {
            for (int i = 0; i <= m_reachedIndexMax; i++)
            {
                T obj = m_objTable[i] as T;
                if (obj != null)
                {
                    action(obj);
                }
            }
        }

        private void ForeachSaveMemory<T>(Action<T> action) where T : class
        {
            foreach (KeyValuePair<uint, object> kvp in m_objDict)
            {
                T obj = kvp.Value as T;
                if (obj != null)
                {
                    action(obj);
                }
            }
        }

        /// <summary>
        /// p1 is handed unchanged to each call of action.
        /// </summary>
        public void Foreach<T, TP1>(Action<T, TP1> action, TP1 p1) where T : class
        {
            if (m_isSaveMemory)
            {
                ForeachSaveMemory(action, p1);
            }
            else
            {
                ForeachNormal(action, p1);
            }
        }

        public void ForeachNormal<T, TP1>(Action<T, TP1> action, TP1 p1) where T : class
        {
            for (int i = 0; i <= m_reachedIndexMax; i++)
            {
                T obj = m_objTable[i] as T;
                if (obj != null)
                {
                    action(obj, p1);
                }
            }
        }

        public void ForeachSaveMemory<T, TP1>(Action<T, TP1> action, TP1 p1) where T : class
        {
            foreach (KeyValuePair<uint, object> kvp in m_objDict)
            {
                T obj = kvp.Value as T;
                if (obj != null)
                {
                    action(obj, p1);
                }
            }
        }

        /// <summary>
        /// Same walk as Foreach, but stops at the first object for which func returns true.
        /// </summary>
        public void ForeachEx<T>(Func<T, bool> func) where T : class
        {
            if (m_isSaveMemory)
            {
                ForeachExSaveMemory(func);
            }
            else
            {
                ForeachExNormal(func);
            }
        }

        public void ForeachExNormal<T>(Func<T, bool> func) where T : class
        {
            for (int i = 0; i <= m_reachedIndexMax; i++)
            {
                T o = m_objTable[i] as T;
                if (o != null)
                {
                    if (func(o))
                    {
                        break;
                    }

                }
            }
        }

        public void ForeachExSaveMemory<T>(Func<T, bool> func) where T : class
        {
            foreach (KeyValuePair<uint, object> kvp in m_objDict)
            {
                T obj = kvp.Value as T;
                if (obj != null)
                {
                    if (func(obj))
                    {
                        break;
                    }
                }
            }
        }

        public void ForeachEx<T, TP1>(Func<T, TP1, bool> func, TP1 p1) where T : class
        {
            if (m_isSaveMemory)
            {
                ForeachExSaveMemory(func, p1);
            }
            else
            {
                ForeachExNormal(func, p1);
            }
        }

        public void ForeachExNormal<T, TP1>(Func<T, TP1, bool> func, TP1 p1) where T : class
        {
            for (int i = 0; i <= m_reachedIndexMax; i++)
            {
                T o = m_objTable[i] as T;
                if (o != null)
                {
                    if (func(o, p1))
                    {
                        break;
                    }

                }
            }
        }

        public void ForeachExSaveMemory<T, TP1>(Func<T, TP1, bool> func, TP1 p1) where T : class
        {
            foreach (KeyValuePair<uint, object> kvp in m_objDict)
            {
                T obj = kvp.Value as T;
                if (obj != null)
                {
                    if (func(obj, p1))
                    {
                        break;
                    }
                }
            }
        }

        public T FindFirst<T>(Func<T, bool> filter) where T : class
        {
            if (m_isSaveMemory)
            {
                return FindFirstSaveMemory(filter);
            }
            else
            {
                return FindFirstNormal(filter);
            }
        }

        /// <summary>
        /// Scans slots from 0 upward, so among several matches the lowest index wins; returns null
        /// when nothing matches.
        /// </summary>
        public T FindFirstNormal<T>(Func<T, bool> filter) where T : class
        {
            for (int i = 0; i <= m_reachedIndexMax; i++)
            {
                T o = m_objTable[i] as T;
                if (o != null)
                {
                    if (filter(o))
                    {
                        return o;
                    }
                }

            }
            return null;
        }

        public T FindFirstSaveMemory<T>(Func<T, bool> filter) where T : class
        {
            T objRet = null;
            foreach (KeyValuePair<uint, object> kvp in m_objDict)
            {
                T obj = kvp.Value as T;
                if (obj != null)
                {
                    if (filter(obj))
                    {
                        objRet = obj;
                        break;
                    }
                }
            }
            return objRet;
        }
    }
}
